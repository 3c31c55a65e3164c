using System;
using Evritra.SimpleTapAddOns.JalneVanNS.Model;


namespace Evritra.SimpleTapAddOns.JalneVanNS.ViewModel
{
    /// <summary>
    /// Content panel for the concert provider. It shows the site address read from the culture
    /// settings.
    /// </summary>
    internal class LiveNationContentViewModel : AggregateTileBaseViewModel
    {

        /// Cached url element values.
        private Uri m_NavigateUri;

        const string LiveNationUrl = "LiveNationUrl";

        /// Instance of culture Information.
        private CultureInformation m_CultureInformation = new CultureInformation();

        /// <summary>
        /// Construtor for the view model.
        /// </summary>
        public LiveNationContentViewModel()
        {
        }

        /// <summary>
        /// Abstract method overridden to add the custom pre-processing tasks
        /// </summary>
        public override bool Preprocess()
        {
            return true;
        }

        /// <summary>
        /// Virtual method overridden; no action is needed.
        /// </summary>
        public override void InvokeViewModelMethod(object parameter)
        {
        }

        /// <summary>
        /// Virtual method overridden to add the custom post-processing tasks
        /// </summary>
        public override bool Postprocess()
        {
            return true;
        }

        /// <summary>
        /// Gets or Sets the NavigateUri Property.
        /// </summary>
        public Uri NavigateUri
        {
            get
            {
                // The address is read and parsed only while none has been set, so a value set
                // through the setter is returned. An invalid or empty value makes the Uri
                // constructor throw.
                if (m_NavigateUri == null)
                {
                    string strNavigateUrl = m_CultureInformation.RetrieveCultureInfo(LiveNationContentViewModel.LiveNationUrl);
                    m_NavigateUri = new Uri(strNavigateUrl);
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
