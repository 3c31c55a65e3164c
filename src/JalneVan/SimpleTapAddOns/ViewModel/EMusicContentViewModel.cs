/*
 * Right-panel content for the eMusic tile: its hooks do nothing beyond returning true, and
 * NavigateUri builds a new Uri from the 'EMusicUrl' entry through CultureInformation on every
 * read.
 */
using System;
using System.Windows;
using JalneVan.SimpleTapAddOns.Model;
using JalneVan.SimpleTapAddOns.ViewModel;
using Evritra.SimpleTapAddOns.Properties;
using JalneVan.SimpleTapAddOns;
using Evritra.TVT.Core.Logging;

namespace JalneVan.SimpleTapAddOns.ViewModel
{
	internal class EMusicContentViewModel : AggregateTileBaseViewModel
	{
		System.Uri m_NavigateUri;

		CultureInformation m_CultureInformation = new CultureInformation();

		public EMusicContentViewModel() { }

		public override bool Preprocess()
		{
			return true;
		}

		public override void InvokeViewModelMethod(object parameter)
		{

		}

		public override bool Postprocess()
		{
			return true;
		}

		public System.Uri NavigateUri
		{
			get
			{
				string m_NavigationUri = m_CultureInformation.RetrieveCultureInfo("EMusicUrl");
				// The setter's value is not kept across reads; an absent entry gives an empty
				// string and the Uri constructor throws.
				m_NavigateUri = new System.Uri(m_NavigationUri);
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
