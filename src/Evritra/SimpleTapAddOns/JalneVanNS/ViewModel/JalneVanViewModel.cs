/*
 * Builds and switches the provider panels of an aggregate music tile. InitialisePanelView reads
 * view-model entries from CultureInformation and runs only while the static provider list is
 * empty. It then creates the current region's provider view models, places the list in the left
 * panel slot and registers a wrapper JalneVanViewModel in TempProvidersList. Provider view models
 * later look up that wrapper and call SetVisibility to make their own tile active. VisibleCommand
 * runs SetMediaPlayerVisibility to return to the media player view and deactivate the providers.
 * Both methods reach the providers through GetViewModelObject and recolour tiles with brushes
 * rebuilt by SetColor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using Evritra.TVT.Core.Logging;
using System.Windows.Media;
using Evritra.SimpleTapAddOns.JalneVanNS.Command;
using System.Windows.Input;
using Evritra.SimpleTapAddOns.JalneVanNS.Model;
using System.Xml;
using System.Globalization;


namespace Evritra.SimpleTapAddOns.JalneVanNS.ViewModel
{
    /// <summary>
    /// ViewModel class to implement INotifyPropertyChanged property<see cref="System.ComponentModel.INotifyPropertyChanged"/>.
    /// </summary>
    public class JalneVanViewModel : AggregateTileBaseViewModel
    {
        #region Class Level Variables

        /// <summary>
        /// Inactive solid brush.
        /// </summary>
        private SolidColorBrush m_brushInActive;

        /// <summary>
        /// Active solid brush.
        /// </summary>
        private SolidColorBrush m_brushActive;

        /// <summary>
        /// Active Color
        /// </summary>
        private const string ActiveColor = "#FF262626";

        /// <summary>
        /// Inactive Color
        /// </summary>
        private const string InActiveColor = "#FF000000";

        /// <summary>
        /// Brush UI element Converter.
        /// </summary>
        private BrushConverter m_brushClickedConverter;

        /// <summary>
        /// XPath for an enabled VModelName child not marked worldwide, used in the North America
        /// region; StrNA below selects enabled entries marked worldwide for other regions.
        /// </summary>
        private const string StrNotNA = "VModelName[@ienable='true'] [@isworldwide='false']";
        private const string StrNA = "VModelName[@ienable='true'] [@isworldwide='true']";

        #endregion
        /// <summary>
        /// Evritra Aggregate View model instance.
        /// </summary>
        AggregateTileBaseViewModel m_AggregateTileViewModel;

        /// <summary>
        /// Providers List Object
        /// </summary>
        private static ObservableCollection<ProviderCustomList> m_ProvidersList = new ObservableCollection<ProviderCustomList>();

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public JalneVanViewModel()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="aggregateTileViewModel"></param>
        public JalneVanViewModel(AggregateTileBaseViewModel aggregateTileViewModel)
        {
            try
            {
                m_AggregateTileViewModel = aggregateTileViewModel;
            }
            catch (Exception ex)
            {

                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);

            }
        }

        #endregion

        #region Class Methods

        /// <summary>
        /// Initialise panel view.
        /// </summary>
        public virtual void InitialisePanelView()
        {

            try
            {
                // Three null placeholders for the panel slots. They are added on every call, even
                // when the provider list already exists; provider view models later assign their
                // content into the Right slot.
                for (int i = 0; i < 3; i++)
                {
                    PanelList.Add(null);
                }

                CultureInformation ci = new CultureInformation();
                XmlNodeList xmlNode;
                string strPopup = string.Empty;

                // Each returned node may hold a VModelName child whose text names the provider
                // view model to create.
                xmlNode = ci.RetrieveViewModelInfo();

                // ProvidersList is backed by a static field. Only a call that finds the shared
                // list empty creates the providers, the left panel entry and the wrapper; later
                // calls from any instance skip all three.
                if (ProvidersList.Count == 0)
                {

                    foreach (XmlNode node in xmlNode)
                    {
                        // Reset for each node, so a node of the other region adds no provider.
                        strPopup = string.Empty;
                        if (JalneVan_Impl.IsNorthAmericaRegion == true)
                        {
                            // SelectSingleNode returns the first matching child, so a node with
                            // several enabled names adds at most one provider.
                            if (node.SelectSingleNode(StrNotNA) != null)
                            {

                                strPopup = node.SelectSingleNode(StrNotNA).InnerText;
                            }
                        }
                        else
                        {

                            if (node.SelectSingleNode(StrNA) != null)
                            {
                                strPopup = node.SelectSingleNode(StrNA).InnerText;
                            }
                        }

                        // Only the four known names create a provider, and each gets this instance
                        // as its aggregate view model; empty or unknown text falls to default.
                        // Example: in North America, a node whose enabled, non-worldwide
                        // VModelName text equals the LiveNationViewModel constant adds one
                        // LiveNation entry.
                        switch (strPopup)
                        {
                            case AggregateTileBaseViewModel.LiveNationViewModel:
                                ProvidersList.Add(new ProviderCustomList(AggregateTileBaseViewModel.LiveNationViewModel, new LiveNationViewModel(this)));
                                break;

                            case AggregateTileBaseViewModel.EMusicViewModel:
                                ProvidersList.Add(new ProviderCustomList(AggregateTileBaseViewModel.EMusicViewModel, new EMusicViewModel(this)));
                                break;

                            case AggregateTileBaseViewModel.BillBoardViewModel:
                                ProvidersList.Add(new ProviderCustomList(AggregateTileBaseViewModel.BillBoardViewModel, new BillBoardViewModel(this)));
                                break;

                            case AggregateTileBaseViewModel.MTVViewModel:
                                ProvidersList.Add(new ProviderCustomList(AggregateTileBaseViewModel.MTVViewModel, new MTVViewModel(this)));
                                break;

                            default:
                                break;
                        }

                    }

                    // The whole provider list becomes a single entry at the Left position. Insert
                    // is used here, not assignment by index, so the placeholder already at that
                    // index is not overwritten.
                    PanelList.Insert(Convert.ToInt16(PanelPosition.Left, CultureInfo.InvariantCulture), ProvidersList);

                    // Registers a second JalneVanViewModel whose m_AggregateTileViewModel is this
                    // instance. SetMediaPlayerVisibility and the providers'
                    // InitialiseRightSideView find it by this key and call into it.
                    TempProvidersList.Add(new ProviderCustomList(AggregateTileBaseViewModel.JalneVanViewModel, new JalneVanViewModel(this)));
                }
            }
            catch (Exception ex)
            {


                // Any failure, such as a null node list making the foreach throw, is only logged,
                // and the lists may be left partly filled.
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);


            }
        }


        #endregion

        #region Aggregate Music Methods

        /// <summary>
        /// Setting colors.
        /// </summary>
        private void SetColor()
        {
            try
            {
                // The brushes are rebuilt from the two hex ARGB constants on every call, so a
                // caller must call this before reading m_brushActive or m_brushInActive.
                m_brushClickedConverter = new BrushConverter();
                m_brushActive = (SolidColorBrush)m_brushClickedConverter.ConvertFrom(ActiveColor);
                m_brushInActive = (SolidColorBrush)m_brushClickedConverter.ConvertFrom(InActiveColor);
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// In Aggregate if left it file highlight left panel and right panel.
        /// </summary>
        /// <param name="viewmodel"></param>
        public void SetVisibility(string viewmodel)
        {
            try
            {
                // These settings go to the wrapped aggregate view model: content view shown, media
                // player control collapsed and first slot hidden. The PropertyChanged
                // notifications below are raised on this instance only.
                m_AggregateTileViewModel.VisibleContentControl = Visibility.Visible;
                m_AggregateTileViewModel.MusicControlVisiblity = Visibility.Collapsed;
                m_AggregateTileViewModel.FirstVisiblity = Visibility.Hidden;
                FirstVisiblity = Visibility.Hidden;
                OnPropertyChanged("VisibleContentControl");
                OnPropertyChanged("MusicControlVisiblity");

                // Must run before the brushes are assigned below, or they would still be unset on
                // the first call.
                SetColor();

                m_AggregateTileViewModel.BackGroundColorTop = m_brushInActive;

                // Each region has its own provider pair. The first provider of a pair uses the
                // Second slot and the other uses the Third. The selected provider gets the active
                // brush and a visible slot; the other gets the inactive brush and a hidden slot,
                // on both the provider and its aggregate.
                if (JalneVan_Impl.IsNorthAmericaRegion == true)
                {
                    // Either lookup is null when that provider was not listed, and the null checks
                    // below then skip it.
                    LiveNationViewModel objLiveNationViewModel = GetViewModelObject(LiveNationViewModel) as LiveNationViewModel;
                    EMusicViewModel objEMusicViewModel = GetViewModelObject(EMusicViewModel) as EMusicViewModel;

                    // A name that matches neither case, including one from the other region,
                    // changes neither provider, but the top-level changes made above still apply.
                    switch (viewmodel)
                    {

                        case AggregateTileBaseViewModel.LiveNationViewModel:
                            if (objLiveNationViewModel != null)
                            {
                                objLiveNationViewModel.BackGroundColor = m_brushActive;
                                objLiveNationViewModel.AggregateTileViewModel.SecondVisiblity = Visibility.Visible;
                                objLiveNationViewModel.SecondVisiblity = Visibility.Visible;
                            }

                            if (objEMusicViewModel != null)
                            {
                                objEMusicViewModel.AggregateTileViewModel.ThirdVisiblity = Visibility.Hidden;
                                objEMusicViewModel.ThirdVisiblity = Visibility.Hidden;
                                objEMusicViewModel.BackGroundColor = m_brushInActive;
                            }


                            break;

                        case AggregateTileBaseViewModel.EMusicViewModel:
                            if (objLiveNationViewModel != null)
                            {
                                objLiveNationViewModel.BackGroundColor = m_brushInActive;
                                objLiveNationViewModel.AggregateTileViewModel.SecondVisiblity = Visibility.Hidden;
                                objLiveNationViewModel.SecondVisiblity = Visibility.Hidden;

                            }

                            if (objEMusicViewModel != null)
                            {
                                objEMusicViewModel.AggregateTileViewModel.ThirdVisiblity = Visibility.Visible;
                                objEMusicViewModel.ThirdVisiblity = Visibility.Visible;
                                objEMusicViewModel.BackGroundColor = m_brushActive;
                            }

                            break;
                    }

                    objLiveNationViewModel = null;
                    objEMusicViewModel = null;
                    // Raised so that bindings to ProvidersList read it again after the provider
                    // changes.
                    OnPropertyChanged("ProvidersList");
                }
                else
                {
                    BillBoardViewModel objBillBoardViewModel = GetViewModelObject(BillBoardViewModel) as BillBoardViewModel;
                    MTVViewModel objMTVViewModel = GetViewModelObject(MTVViewModel) as MTVViewModel;

                    switch (viewmodel)
                    {
                        case AggregateTileBaseViewModel.BillBoardViewModel:
                            if (objBillBoardViewModel != null)
                            {
                                objBillBoardViewModel.BackGroundColor = m_brushActive;
                                objBillBoardViewModel.SecondVisiblity = Visibility.Visible;
                                objBillBoardViewModel.AggregateTileViewModel.SecondVisiblity = Visibility.Visible;

                            }

                            if (objMTVViewModel != null)
                            {
                                objMTVViewModel.BackGroundColor = m_brushInActive;
                                objMTVViewModel.ThirdVisiblity = Visibility.Hidden;
                                objMTVViewModel.AggregateTileViewModel.ThirdVisiblity = Visibility.Hidden;
                            }

                            break;

                        case AggregateTileBaseViewModel.MTVViewModel:
                            if (objBillBoardViewModel != null)
                            {

                                objBillBoardViewModel.BackGroundColor = m_brushInActive;
                                objBillBoardViewModel.SecondVisiblity = Visibility.Hidden;
                                objBillBoardViewModel.AggregateTileViewModel.SecondVisiblity = Visibility.Hidden;

                            }

                            if (objMTVViewModel != null)
                            {
                                objMTVViewModel.ThirdVisiblity = Visibility.Visible;
                                objMTVViewModel.AggregateTileViewModel.ThirdVisiblity = Visibility.Visible;
                                objMTVViewModel.BackGroundColor = m_brushActive;
                            }

                            break;
                    }

                    objBillBoardViewModel = null;
                    objMTVViewModel = null;
                    OnPropertyChanged("ProvidersList");
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// Returns the tile to the media player view, reversing SetVisibility. It finds the wrapper
        /// registered in TempProvidersList and makes the wrapper's aggregate top tile active with
        /// the music control and first slot visible. Then it deactivates both providers of the
        /// current region.
        /// </summary>
        public void SetMediaPlayerVisibility()
        {
            try
            {
                JalneVanViewModel objJalneVanInstance = null;
                // Takes the first entry keyed JalneVanViewModel. The cast throws if that entry
                // holds another type, and the exception is only logged.
                foreach (var temp in TempProvidersList)
                {
                    if (temp.Key == AggregateTileBaseViewModel.JalneVanViewModel)
                    {
                        objJalneVanInstance = (JalneVanViewModel)temp.Value;
                        break;
                    }
                }
                // FirstVisiblity is shown on this instance here, and on the wrapped aggregate
                // below when a wrapper exists.
                FirstVisiblity = Visibility.Visible;
                OnPropertyChanged("VisibleContentControl");
                OnPropertyChanged("MusicControlVisiblity");

                // Set the active and inactive background colors of the aggregate tiles.
                SetColor();
                // Without a wrapper or its aggregate, only this instance's top brush is set
                // inactive and the aggregate's visibility stays as it was.
                if (objJalneVanInstance != null && objJalneVanInstance.m_AggregateTileViewModel != null)
                {
                    objJalneVanInstance.m_AggregateTileViewModel.BackGroundColorTop = m_brushActive;
                    objJalneVanInstance.m_AggregateTileViewModel.VisibleContentControl = Visibility.Collapsed;
                    objJalneVanInstance.m_AggregateTileViewModel.MusicControlVisiblity = Visibility.Visible;
                    objJalneVanInstance.m_AggregateTileViewModel.FirstVisiblity = Visibility.Visible;
                }
                else
                {
                    BackGroundColorTop = m_brushInActive;
                    OnPropertyChanged("BackGroundColorTop");
                }

                // In both regions each listed provider gets the inactive brush, and its Second or
                // Third slot is hidden on the provider and on its aggregate. No provider is left
                // active.
                if (JalneVan_Impl.IsNorthAmericaRegion == true)
                {
                    LiveNationViewModel objLiveNationViewModel = GetViewModelObject(LiveNationViewModel) as LiveNationViewModel;
                    EMusicViewModel objEMusicViewModel = GetViewModelObject(EMusicViewModel) as EMusicViewModel;


                    if (objLiveNationViewModel != null)
                    {
                        objLiveNationViewModel.BackGroundColor = m_brushInActive;
                        objLiveNationViewModel.SecondVisiblity = Visibility.Hidden;
                        objLiveNationViewModel.AggregateTileViewModel.SecondVisiblity = Visibility.Hidden;
                    }

                    if (objEMusicViewModel != null)
                    {
                        objEMusicViewModel.AggregateTileViewModel.ThirdVisiblity = Visibility.Hidden;
                        objEMusicViewModel.BackGroundColor = m_brushInActive;
                        objEMusicViewModel.ThirdVisiblity = Visibility.Hidden;
                    }


                    objJalneVanInstance = null;
                    objLiveNationViewModel = null;
                    objEMusicViewModel = null;

                }
                else
                {
                    BillBoardViewModel objBillBoardViewModel = GetViewModelObject(BillBoardViewModel) as BillBoardViewModel;
                    MTVViewModel objMTVViewModel = GetViewModelObject(MTVViewModel) as MTVViewModel;


                    if (objMTVViewModel != null)
                    {
                        objMTVViewModel.ThirdVisiblity = Visibility.Hidden;
                        objMTVViewModel.AggregateTileViewModel.ThirdVisiblity = Visibility.Hidden;

                        objMTVViewModel.BackGroundColor = m_brushInActive;
                    }

                    if (objBillBoardViewModel != null)
                    {
                        objBillBoardViewModel.BackGroundColor = m_brushInActive;

                        objBillBoardViewModel.SecondVisiblity = Visibility.Hidden;
                        objBillBoardViewModel.AggregateTileViewModel.SecondVisiblity = Visibility.Hidden;

                    }


                    objBillBoardViewModel = null;
                    objJalneVanInstance = null;
                    objMTVViewModel = null;


                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// Get View Model Object - If string From Converter - Live Nation - Load Live Nation under UserControls.
        /// </summary>
        /// <param name="viewModelName">View Model Object</param>
        /// <returns>View Model Object</returns>
        private AggregateTileBaseViewModel GetViewModelObject(string viewModelName)
        {
            // Stays null when no provider has the key; callers treat that as the provider being
            // absent.
            AggregateTileBaseViewModel objAggregateTileObject = null;
            try
            {
                // Linear search by key where the first match wins, so with duplicate keys the
                // earlier provider is returned.
                foreach (ProviderCustomList provider in ProvidersList)
                {

                    if (provider.Key == viewModelName)
                    {
                        objAggregateTileObject = provider.Value;
                        break;
                    }

                }



            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }

            return objAggregateTileObject;
        }

        #endregion

        #region Getters and Setters

        /// <summary>
        /// Dictonary for Provider and view model.
        /// </summary>
        public ObservableCollection<ProviderCustomList> ProvidersList
        {
            get
            {
                return m_ProvidersList;
            }
            set
            {
                // Replacing the list sets the static field, so every instance sees the new list.
                m_ProvidersList = value;
                OnPropertyChanged("ProvidersList");
            }
        }

        /// <summary>
        /// ICommand to expand the window.
        /// </summary>
        RelayCommand m_VisibleCommand;

        /// <summary>
        /// For main view model issue click to change view expand
        /// </summary>
        public RelayCommand VisibleCommand
        {
            get
            {
                // Created on first read and then reused. The command ignores its parameter and
                // always calls SetMediaPlayerVisibility.
                if (m_VisibleCommand == null)
                    m_VisibleCommand = new RelayCommand(param => SetMediaPlayerVisibility());

                return m_VisibleCommand;
            }
        }

        #endregion


    }

}
