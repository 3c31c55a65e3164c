using System;
using System.Linq;
using Evritra.TVT.Core.Logging;
using JalneVan.SimpleTapAddOns.Model;

namespace JalneVan.SimpleTapAddOns.ViewModel
{
    /// <summary>
    /// Tile for the music-video section, which opens its content in the shared right-hand panel.
    /// </summary>
    internal class MTVViewModel : AggregateTileBaseViewModel
    {
        #region Data Memebers / Variables

        private AggregateTileBaseViewModel m_AggregateTileViewModel;
        private CultureInformation m_CultureInformation = new CultureInformation();
        private MusicRegistryInfo m_registry = new MusicRegistryInfo();

        #endregion //Data Memebers / Variables

        #region "constructors"

        /// <summary>
        /// This leaves the aggregate tile view model null, so AggregateTileViewModel must be set
        /// before InitialiseRightSideView. Otherwise the panel assignment throws after
        /// SetVisibility has already run.
        /// </summary>
        public MTVViewModel()
        {
        }

        /// <summary>
        /// Making aggregate tilve view model available to selected tile
        /// </summary>
        /// <param name="aggregateTileViewModel"></param>
        public MTVViewModel(AggregateTileBaseViewModel aggregateTileViewModel)
        {
            try
            {
                m_AggregateTileViewModel = aggregateTileViewModel;
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "MTVViewModel", ex);
            }
        }

        #endregion "constructor"

        #region "Properties"

        public AggregateTileBaseViewModel AggregateTileViewModel
        {
            get { return this.m_AggregateTileViewModel; }
            set { this.m_AggregateTileViewModel = value; }
        }

        #endregion "Properties"

        #region "Methods"

        /// <summary>
        /// Mehtod to be overriden for operations to be performed before invoking the action
        /// </summary>
        public override bool Preprocess()
        {
            // Always true, so preprocessing never stops the action.
            return true;
        }

        /// <summary>
        /// To initialise the rightside view for MTV
        /// </summary>
        public void InitialiseRightSideView()
        {
            // If TempProvidersList has no "JalneVanViewModel" entry, or it is not a
            // JalneVanViewModel, the lookup yields null and SetVisibility throws; the catch below
            // logs it and the right panel is left unchanged.
            try
            {
                //Getting Providers from Tile viewModel
                JalneVanViewModel jalneVanViewModel = (from temp in AggregateTileBaseViewModel.TempProvidersList
                                                     where temp.Key == "JalneVanViewModel"
                                                     select temp.Value).FirstOrDefault() as JalneVanViewModel;

                //passing a key to check if it was requested for Music / MTV
                jalneVanViewModel.SetVisibility("MTVViewModel");

                //Instantiating Content view model
                MTVContentViewModel contentViewModel = new MTVContentViewModel();
                // Assigning Content View Model for Right Content Pannel
                this.m_AggregateTileViewModel.PanelList[Convert.ToInt16(AggregateTileBaseViewModel.PanelPosition.Right)] = contentViewModel;
                jalneVanViewModel = null;
            }
            catch (Exception e)
            {
                // Failures are only logged, never rethrown, so callers get no sign that the
                // right-side view was not shown.
                CLog.writeException(" Initialize right side view", "Music Tile", e);
            }
        }

        /// <summary>
        /// Mehtod to be overriden for operations to be performed after invoking the action
        /// </summary>
        public override bool Postprocess()
        {
            // Always true, so postprocessing never reports a failure.
            return true;
        }
        #endregion "Methods"
    }
}
