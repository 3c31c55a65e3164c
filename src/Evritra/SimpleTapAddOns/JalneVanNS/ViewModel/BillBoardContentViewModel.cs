using System;
using Evritra.SimpleTapAddOns.JalneVanNS.Model;
using Evritra.SimpleTapAddOns.JalneVanNS.Command;
using Evritra.TVT.Core.Logging;

namespace Evritra.SimpleTapAddOns.JalneVanNS.ViewModel
{
    /// <summary>
    /// BillBoard ContentViewModel
    /// </summary>
    internal class BillBoardContentViewModel : AggregateTileBaseViewModel
    {
        /// <summary>
        /// Billboard URL
        /// </summary>
        private const string BillBoardUrl = "BillBoardUrl";

        /// <summary>
        /// URI for Navigation
        /// </summary>
        private Uri m_NavigateUri;

        /// <summary>
        /// TilebaseViewModel
        /// </summary>
        private AggregateTileBaseViewModel m_AggregateTileViewModel;
 
        /// <summary>
        /// Holding CultureInformation Object
        /// </summary>
        private CultureInformation m_CultureInformation = new CultureInformation();

        /// <summary>
        /// Initializes a new instance of the BillBoardContentViewModel class
        /// </summary>
        public BillBoardContentViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the BillBoardContentViewModel class
        /// </summary>
        /// <param name="aggregateTileViewModel">Input tilebase viewmodel</param>
        public BillBoardContentViewModel(AggregateTileBaseViewModel aggregateTileViewModel)
        {
            try
            {
                this.m_AggregateTileViewModel = aggregateTileViewModel;
            }
            catch (Exception exException)
            {
                CLog.writeException(exException.Message, exException.TargetSite.ToString(), exException);
            }
        }

        /// <summary>
        /// Preprocess
        /// </summary>
        /// <returns>Returns true by default</returns>
        public override bool Preprocess()
        {
            return true;
        }

        /// <summary>
        /// Invoke method
        /// </summary>
        /// <param name="parameter">Method name</param>
        public override void InvokeViewModelMethod(object parameter)
        {
        }

        /// <summary>
        /// Post Process method
        /// </summary>
        /// <returns>Returns true by default</returns>
        public override bool Postprocess()
        {
            return true;
        }

        /// <summary>
        /// Gets or sets URI Navigation path
        /// </summary>
        public Uri NavigateUri
        {
            get
            {
                // The URL is looked up under "BillBoardUrl" only while none has been set.
                if (m_NavigateUri == null)
                {
                    string url = m_CultureInformation.RetrieveCultureInfo(BillBoardContentViewModel.BillBoardUrl);
                    // An empty or relative string, such as the one returned for a missing key,
                    // makes the Uri constructor throw out of this getter.
                    m_NavigateUri = new Uri(url);
                }
                return m_NavigateUri;
            }

            set
            {
                m_NavigateUri = value;
                OnPropertyChanged("NavigateUri");
            }
        }
    }
}
