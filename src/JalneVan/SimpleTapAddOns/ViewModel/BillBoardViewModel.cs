/*
 * Billboard tile view model that fills the aggregate tile's right-hand panel.
 * InitialiseRightSideView first finds the provider registered as 'JalneVanViewModel' in the shared
 * TempProvidersList. It asks that provider to switch to its billboard state and then stores a new
 * BillBoardContentViewModel in the Right slot of the aggregate tile's PanelList. The aggregate
 * tile comes from the constructor or the AggregateTileViewModel property and must be set before
 * that call. With the parameterless constructor it stays null, so the panel assignment throws and
 * is only logged.
 */
using System;
using System.Linq;
using JalneVan.SimpleTapAddOns.Model;
using JalneVan.SimpleTapAddOns;

namespace JalneVan.SimpleTapAddOns.ViewModel
{
	public class BillBoardViewModel : AggregateTileBaseViewModel
	{
		AggregateTileBaseViewModel m_AggregateTileViewModel;

		CultureInformation m_CultureInformation = new CultureInformation();
		MusicRegistryInfo m_registry = new MusicRegistryInfo();

		public BillBoardViewModel() { }

		public BillBoardViewModel(AggregateTileBaseViewModel aggregateTileViewModel)
		{
			try
			{
				m_AggregateTileViewModel = aggregateTileViewModel;
			}
			catch (Exception exception)
			{
				Evritra.TVT.Core.Logging.CLog.writeException(exception.Message, "BillBoardViewModel", (System.Exception)exception, 0L, (byte[])null, (System.Diagnostics.StackTrace)null);
			}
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


		public override bool Preprocess()
		{
			return true;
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

				// With no "JalneVanViewModel" entry, provider is null and SetVisibility throws; the
				// right panel stays unchanged and the failure is only logged.
				provider = (from relatedMusic in relatedMusicProvider
							select relatedMusic).FirstOrDefault();

				((JalneVan.SimpleTapAddOns.ViewModel.JalneVanViewModel)(object)provider).SetVisibility("BillBoardViewModel");

				BillBoardContentViewModel billBoardContentViewModel = new BillBoardContentViewModel();
				// The index is PanelPosition.Right converted to a number, and whatever content
				// that slot held is replaced; the new content view model is built without a link
				// back to this tile.
				m_AggregateTileViewModel.PanelList[Convert.ToInt16(PanelPosition.Right)] = billBoardContentViewModel;
				provider = null;
			}
			catch (Exception exception)
			{
				// Any failure, from the lookup, the cast or the panel write, ends here, so callers
				// never see an exception.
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
