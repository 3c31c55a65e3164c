using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;
using Evritra.SimpleTapAddOns.JalneVanNS.Model;
using Evritra.TVT.Core.Logging;

namespace Evritra.SimpleTapAddOns.JalneVanNS.ViewModel
{
    /// <summary>
    /// EMusic ViewModel
    /// </summary>
    public class EMusicViewModel : AggregateTileBaseViewModel
    {
        /// <summary>
        /// TilebaseViewModel
        /// </summary>
        private AggregateTileBaseViewModel m_AggregateTileViewModel;

        /// <summary>
        /// Initializes a new instance of the EMusicViewModel class
        /// </summary>
        public EMusicViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the EMusicViewModel class
        /// </summary>
        /// <param name="aggregateTileViewModel">Input TilebaseViewModel</param>
        public EMusicViewModel(AggregateTileBaseViewModel aggregateTileViewModel)
        {
            // This is the view model whose PanelList receives the content view.
            // InitialiseRightSideView needs it set, either here or through AggregateTileViewModel.
            this.m_AggregateTileViewModel = aggregateTileViewModel;
        }

        /// <summary>
        /// Preprocess
        /// </summary>
        /// <returns>return true by default</returns>
        public override bool Preprocess()
        {
            return true;
        }

        /// <summary>
        /// Gets or sets AggregateTileViewModel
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

        /// <summary>
        /// Initialize right hand side view
        /// </summary>
        public void InitialiseRightSideView()
        {
            try
            {
                // Finds the JalneVanViewModel entry in the shared providers list. If there is no
                // entry, this gives null, the next line throws, and the exception is logged.
                JalneVanViewModel jalneVanViewModel = (JalneVanViewModel)AggregateTileBaseViewModel.TempProvidersList.Where(temp => temp.Key == AggregateTileBaseViewModel.JalneVanViewModel).Select(temp => temp.Value).FirstOrDefault();
                // Marks the music store provider as active before the right panel content is
                // replaced.
                jalneVanViewModel.SetVisibility(AggregateTileBaseViewModel.EMusicViewModel);
                EMusicContentViewModel contentViewModel = new EMusicContentViewModel();
                // PanelPosition.Right converts to 0. Slot 0 must already exist or the index setter
                // throws. The shared list lets every view model see the new content.
                m_AggregateTileViewModel.PanelList[Convert.ToInt16(PanelPosition.Right, System.Globalization.CultureInfo.InvariantCulture)] = contentViewModel;
                jalneVanViewModel = null;
            }
            catch (Exception exException)
            {
                CLog.writeException(exException.Message, exException.TargetSite.ToString(), exException);
            }
        }

        /// <summary>
        /// Post Process
        /// </summary>
        /// <returns>return true by default</returns>
        public override bool Postprocess()
        {
            return true;
        }
    }
}
