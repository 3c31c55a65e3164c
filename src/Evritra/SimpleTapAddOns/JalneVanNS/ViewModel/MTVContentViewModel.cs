using System;
using Evritra.SimpleTapAddOns.JalneVanNS.Model;
using Evritra.TVT.Core.Logging;

namespace Evritra.SimpleTapAddOns.JalneVanNS.ViewModel
{
    /// <summary>
    /// Content panel for the music TV provider. It shows the site address read from the culture
    /// settings.
    /// </summary>
    internal class MTVContentViewModel : AggregateTileBaseViewModel
    {
        /// <summary>
        /// Evritra Aggregate View model instance.
        /// </summary>
        private AggregateTileBaseViewModel m_AggregateTileViewModel;

        /// <summary>
        /// Cached url element values.
        /// </summary>
        private Uri m_NavigateUri;

        const string MTVUrl = "MTVUrl";

        /// Instance of culture Information.
        private CultureInformation m_CultureInformation = new CultureInformation();

        /// <summary>
        /// Construtor for the view model.
        /// </summary>
        public MTVContentViewModel()
        {
        }


        /// <summary>
        /// Initializes a new instance of the MTVContentViewModel class.
        /// </summary>
        /// <param name="aggregateTileViewModel">Aggregate tile view model instance.</param>
        public MTVContentViewModel(AggregateTileBaseViewModel aggregateTileViewModel)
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
                // The address is read only while none has been set, so a value set through the
                // setter is returned. An invalid or empty value makes the Uri constructor throw.
                if (m_NavigateUri == null)
                {
                    string strNaviagateUrl = m_CultureInformation.RetrieveCultureInfo(MTVContentViewModel.MTVUrl);
                    m_NavigateUri = new Uri(strNaviagateUrl);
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
