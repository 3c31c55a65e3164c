/*
 * Right-panel content for the billboard tile. Its hooks only return true or do nothing, and the
 * working member is NavigateUri, whose getter reads the 'BillBoardUrl' entry through
 * CultureInformation and builds the address again on every read.
 */
using System;
using System.Windows;
using System.Diagnostics;
using JalneVan.SimpleTapAddOns;
using JalneVan.SimpleTapAddOns.Model;
using Evritra.TVT.Core.Logging;

namespace JalneVan.SimpleTapAddOns.ViewModel
{
	internal class BillBoardContentViewModel : AggregateTileBaseViewModel
	{
		System.Uri m_NavigateUri;

		CultureInformation m_CultureInformation = new CultureInformation();

		AggregateTileBaseViewModel m_AggregateTileViewModel;


		public BillBoardContentViewModel() { }

		public BillBoardContentViewModel(AggregateTileBaseViewModel aggregateTileViewModel)
		{
			try
			{
				m_AggregateTileViewModel = aggregateTileViewModel;

			}

			catch (Exception exception)
			{
				CLog.writeException(exception.Message, "BillBoardContentViewModel", (System.Exception)exception, 0L, (byte[])null, (System.Diagnostics.StackTrace)null);
			}
		}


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
				// A value assigned through the setter is never returned, since each read replaces
				// it; a missing entry yields an empty string, for which the Uri constructor
				// throws.
				string m_NavigationUri = m_CultureInformation.RetrieveCultureInfo("BillBoardUrl");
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
