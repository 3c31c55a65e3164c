using System;
using Evritra.SimpleTapAddOns.JalneVanNS.Model;
using Evritra.SimpleTapAddOns.JalneVanNS.Command;
using Evritra.TVT.Core.Logging;

namespace Evritra.SimpleTapAddOns.JalneVanNS.ViewModel
{
    /// <summary>
    /// EMusic Content ViewModel
    /// </summary>
    internal class EMusicContentViewModel : AggregateTileBaseViewModel
    {
        /// <summary>
        /// EMusic URL
        /// </summary>
        private const string EMusicUrl = "EMusicUrl";

        /// <summary>
        /// URI for Navigation
        /// </summary>
        private Uri m_NavigateUri;

        /// <summary>
        /// Holding CultureInformation Object
        /// </summary>
        private CultureInformation m_CultureInformation = new CultureInformation();

        /// <summary>
        /// Initializes a new instance of the EMusicContentViewModel class
        /// </summary>
        public EMusicContentViewModel()
        {
        }

        /// <summary>
        /// Preprocess method
        /// </summary>
        /// <returns>return true by default</returns>
        public override bool Preprocess()
        {
            return true;
        }

        /// <summary>
        /// Invoke View Model Method
        /// </summary>
        /// <param name="parameter">Input parameter</param>
        public override void InvokeViewModelMethod(object parameter)
        {
        }

        /// <summary>
        /// PostProcess method
        /// </summary>
        /// <returns>retun true by default</returns>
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
                // The URL is looked up under "EMusicUrl" only while none has been set.
                if (m_NavigateUri == null)
                {
                    string url = m_CultureInformation.RetrieveCultureInfo(EMusicContentViewModel.EMusicUrl);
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
