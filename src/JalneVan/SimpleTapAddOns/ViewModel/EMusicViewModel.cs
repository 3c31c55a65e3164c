/*
 * eMusic tile view model that fills the aggregate tile's right-hand panel. InitialiseRightSideView
 * looks up the 'JalneVanViewModel' provider in the shared TempProvidersList and has it switch to
 * its eMusic state. It then places a fresh EMusicContentViewModel in the Right slot of the
 * aggregate tile's PanelList. Pre- and post-processing always return true.
 */
using System;
using System.Linq;
using System.Windows;

using System.Diagnostics;
using System.Globalization;
using Evritra.TVT.Core.Logging;
using JalneVan.SimpleTapAddOns.Model;

using JalneVan.SimpleTapAddOns.ViewModel;
using Evritra.SimpleTapAddOns.Properties;
using JalneVan.SimpleTapAddOns;

namespace JalneVan.SimpleTapAddOns.ViewModel
{
	public class EMusicViewModel : AggregateTileBaseViewModel
	{
		AggregateTileBaseViewModel m_AggregateTileViewModel;

		MusicRegistryInfo m_registry = new MusicRegistryInfo();

		CultureInformation m_CultureInformation = new CultureInformation();

		public EMusicViewModel() { }


		/// <summary>
		/// Stores the aggregate tile whose panels InitialiseRightSideView changes; the
		/// parameterless constructor leaves it null, so that call would fail and only log.
		/// </summary>
		public EMusicViewModel(AggregateTileBaseViewModel aggregateTileViewModel)
		{
			m_AggregateTileViewModel = aggregateTileViewModel;
		}


		public override bool Preprocess()
		{
			return true;
		}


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

		public void InitialiseRightSideView()
		{
			try
			{
				AggregateTileBaseViewModel provider;

				var relatedMusicProvider =
					from temp in AggregateTileBaseViewModel.TempProvidersList
					where temp.Key == "JalneVanViewModel"
					select temp.Value;

				// With no "JalneVanViewModel" entry, provider is null and the SetVisibility call
				// throws; the panel is not replaced and the failure is only logged.
				provider = (from relatedMusic in relatedMusicProvider
							select relatedMusic).FirstOrDefault();
				((JalneVan.SimpleTapAddOns.ViewModel.JalneVanViewModel)(object)provider).SetVisibility("EMusicViewModel");

				EMusicContentViewModel eMusicContentViewModel = new EMusicContentViewModel();
				// The Right position is converted to its numeric index with invariant culture and
				// the previous right-side content is replaced.
				m_AggregateTileViewModel.PanelList[Convert.ToInt16(PanelPosition.Right, CultureInfo.InvariantCulture)] = eMusicContentViewModel;
				provider = null;
			}
			catch (Exception exception)
			{
				// Errors from the lookup, the cast or the panel write are logged here and not
				// passed on.
				Evritra.TVT.Core.Logging.CLog.writeException(" Initialize right side view",
					"Music Tile", (Exception)exception, 0L, (byte[])null, (System.Diagnostics.StackTrace)null);
			}
		}

		public override bool Postprocess()
		{
			return true;
		}

	}
}
