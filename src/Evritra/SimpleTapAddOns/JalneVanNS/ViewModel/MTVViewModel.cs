using System;
using System.Linq;
using Evritra.SimpleTapAddOns.JalneVanNS.Model;
using Evritra.TVT.Core.Logging;



namespace Evritra.SimpleTapAddOns.JalneVanNS.ViewModel
{
    /// <summary>
    /// Left-panel entry for the music TV provider. Its content is shown in the right panel when
    /// selected.
    /// </summary>
    internal class MTVViewModel : AggregateTileBaseViewModel
    {
        /// <summary>
        /// Evritra Aggregate View model instance.
        /// </summary>
        AggregateTileBaseViewModel m_AggregateTileViewModel;

        /// <summary>
        /// Creates an instance of MTV View Model.
        /// </summary>
        public MTVViewModel()
        {
        }

        /// <summary>
        /// Constructor which initializes the instance of aggregate tile viewmodel
        /// </summary>
        /// <param name="aggregateTileViewModel"></param>
        public MTVViewModel(AggregateTileBaseViewModel aggregateTileViewModel)
        {
            // The catch only logs, so construction never fails here.
            try
            {
                m_AggregateTileViewModel = aggregateTileViewModel;
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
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
        /// Method called before loading the aggregate tile item.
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
                jalneVanInstance.SetVisibility(AggregateTileBaseViewModel.MTVViewModel);
                MTVContentViewModel objMTVContentViewModel = new MTVContentViewModel();

                // Convert.ToInt16 here uses the current culture, unlike the invariant-culture call
                // in LiveNationViewModel. The Right slot must already exist in PanelList.
                m_AggregateTileViewModel.PanelList[Convert.ToInt16(PanelPosition.Right)] = objMTVContentViewModel;

                jalneVanInstance = null;
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// Method called after the aggregate tile item loads.
        /// </summary>
        public override bool Postprocess()
        {
            return true;
        }
    }
}
