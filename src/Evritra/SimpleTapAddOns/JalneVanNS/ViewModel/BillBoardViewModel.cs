using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;
using Evritra.SimpleTapAddOns.JalneVanNS.Model;
using Evritra.TVT.Core.Logging;

namespace Evritra.SimpleTapAddOns.JalneVanNS.ViewModel
{
    /// <summary>
    /// BillBoard ViewModel
    /// </summary>
    public class BillBoardViewModel : AggregateTileBaseViewModel
    {
        /// <summary>
        /// TilebaseViewModel
        /// </summary>
        private AggregateTileBaseViewModel m_AggregateTileViewModel;

        /// <summary>
        /// Initializes a new instance of the BillBoardViewModel class
        /// </summary>
        public BillBoardViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the BillBoardViewModel class
        /// </summary>
        /// <param name="aggregateTileViewModel">Input AggregateTileViewModel</param>
        public BillBoardViewModel(AggregateTileBaseViewModel aggregateTileViewModel)
        {
            try
            {
                // This is the view model whose PanelList receives the content view.
                // InitialiseRightSideView needs it set, either here or through
                // AggregateTileViewModel.
                this.m_AggregateTileViewModel = aggregateTileViewModel;
            }
            catch (Exception exException)
            {
                CLog.writeException(exException.Message, exException.TargetSite.ToString(), exException);
            }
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
        /// Preprocess
        /// </summary>
        /// <returns>return true by default</returns>
        public override bool Preprocess()
        {
            return true;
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
                // Marks the chart provider as active before the right panel content is replaced.
                jalneVanViewModel.SetVisibility(AggregateTileBaseViewModel.BillBoardViewModel);
                // The content view reads its own URL from the tile data, so it needs no arguments.
                BillBoardContentViewModel contentViewModel = new BillBoardContentViewModel();
                // Slot 0 must already exist, or the index setter throws and the exception is
                // logged. The list is static, so every view model sees the new content.
                m_AggregateTileViewModel.PanelList[Convert.ToInt16(PanelPosition.Right)] = contentViewModel;
                jalneVanViewModel = null;
            }
            catch (Exception exException)
            {
                CLog.writeException(exException.Message, exException.TargetSite.ToString(), exException);
            }
        }

        /// <summary>
        /// Post Process, currently do nothing
        /// </summary>
        /// <returns>Returns true as default</returns>
        public override bool Postprocess()
        {
            return true;
        }
    }
}
