using System;
using System.Globalization;
using Evritra.SimpleTapAddOns.JalneVanNS.Model;
using Evritra.TVT.Core.Logging;
using System.Linq;

namespace Evritra.SimpleTapAddOns.JalneVanNS.ViewModel
{
    /// <summary>
    /// Left-panel entry for the concert provider. It shows its content in the right panel when
    /// selected.
    /// </summary>
    internal class LiveNationViewModel : AggregateTileBaseViewModel
    {
        /// <summary>
        /// Evritra Aggregate View model instance.
        /// </summary>
        private AggregateTileBaseViewModel m_AggregateTileViewModel;

        /// <summary>
        ///  Creates an instance of LiveNationViewModel Model.
        /// </summary>
        public LiveNationViewModel()
        {
        }
        /// <summary>
        ///  Creates an instance of LiveNationViewModel Model.
        /// </summary>
        public LiveNationViewModel(AggregateTileBaseViewModel aggregateTileViewModel)
        {
            m_AggregateTileViewModel = aggregateTileViewModel;
        }

        #region Getters and Setters

        /// <summary>
        /// Property AggregateTileViewModel
        /// </summary>
        public AggregateTileBaseViewModel AggregateTileViewModel
        {
            get
            {
                return m_AggregateTileViewModel;
            }
            set
            {
                m_AggregateTileViewModel = value;
            }
        }

        #endregion

        /// <summary>
        /// Method called before loading the aggregate tile item
        /// </summary>
        public override bool Preprocess()
        {
            return true;
        }

        /// <summary>
        /// Initialise the right side view with view model.
        /// </summary>
        public void InitialiseRightSideView()
        {
            try
            {
                // Finds the wrapper registered by JalneVanViewModel.InitialisePanelView. If none is
                // registered, the call below throws and is only logged.
                var jalneVanInstance = TempProvidersList.Where(temp => temp.Key == AggregateTileBaseViewModel.JalneVanViewModel).
                    Select(temp => temp.Value).FirstOrDefault() as JalneVanViewModel;

                // Highlights this provider first, then puts its content view model into the right
                // panel slot.
                jalneVanInstance.SetVisibility(AggregateTileBaseViewModel.LiveNationViewModel);
                LiveNationContentViewModel objLiveNationContentViewModel = new LiveNationContentViewModel();
                // Replaces the item at the Right position of the aggregate's PanelList. The index
                // must already exist, which the placeholders reserved during initialisation
                // guarantee.
                m_AggregateTileViewModel.PanelList[Convert.ToInt16(PanelPosition.Right, CultureInfo.InvariantCulture)] = objLiveNationContentViewModel;

                jalneVanInstance = null;
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// Method called after the aggregate tile item loads
        /// </summary>
        public override bool Postprocess()
        {
            return true;
        }
    }
}
