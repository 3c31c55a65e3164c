/*
 * Builds and switches a music tile made of provider panels. JalneVanViewModel reads enabled
 * provider names from culture XML, keeps the North American or the worldwide set, and fills a
 * static ProvidersList that it inserts at the Left panel position. It also registers a second
 * JalneVanViewModel that wraps itself, stored in TempProvidersList under the key
 * "JalneVanViewModel", and the other methods find the tile through that key.
 * LiveNationViewModel.InitialiseRightSideView calls SetVisibility on that wrapper to highlight one
 * provider and hide the music control, then puts a content view model in the Right slot.
 * VisibleCommand runs SetMediaPlayerVisibility, which reverses this: it shows the music control
 * and deselects every provider of the region.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Xml;
using JalneVan.SimpleTapAddOns.Command;
using JalneVan.SimpleTapAddOns.Helper;
using JalneVan.SimpleTapAddOns.Model;
using Evritra.TVT.Core.Logging;
using System.Windows;
using System.Globalization;
namespace JalneVan.SimpleTapAddOns.ViewModel
{
    /// <summary>
    /// The region branches below depend on JalneVan_Impl.IsNorthAmericaRegion: they look up
    /// LiveNation and EMusic in North America and BillBoard and MTV elsewhere.
    /// </summary>
    public class JalneVanViewModel : AggregateTileBaseViewModel
    {
        #region private Variables
        #region Activeness Alignment
        /// <summary>
        /// Both brushes stay null until SetColor runs, and both visibility methods call SetColor
        /// before they read either brush.
        /// </summary>
        private SolidColorBrush m_brushInActive;
        private SolidColorBrush m_brushActive;
        #endregion
        private BrushConverter m_brushClickedConverter;
        /// <summary>
        /// Parent tile given to the constructor, and null for instances made with the parameterless
        /// one. In the wrapper registered in TempProvidersList, it points at the instance that
        /// built the lists, and both visibility methods change that tile through it.
        /// </summary>
        private AggregateTileBaseViewModel m_AggregateTileViewModel ;
        /// <summary>
        /// Static, so every JalneVanViewModel shares one provider list, including the one registered
        /// in TempProvidersList. Assigning ProvidersList replaces it for all instances but raises
        /// the change notice only on this one.
        /// </summary>
        private static ObservableCollection<ProviderCustomList> m_ProvidersList = new ObservableCollection<ProviderCustomList>();

        #endregion
        #region Constructor

        /// <summary>
        /// Leaves m_AggregateTileViewModel null, so SetVisibility on such an instance stops at its
        /// first assignment and only logs.
        /// </summary>
        public JalneVanViewModel()
        {
        }
        #region Parameterized Constructor
        /// <summary>
        /// Stores the parent as given. InitialisePanelView passes this, so the wrapper points back
        /// at the instance that created it.
        /// </summary>
        public JalneVanViewModel(AggregateTileBaseViewModel aggregateTileViewModel)
        {
            try
            {
                m_AggregateTileViewModel = aggregateTileViewModel;
            }
            catch (Exception Ex)
            {
                CLog.writeException(Ex.Message, "JalneVanViewModel", Ex);
            }
        }
        #endregion
        /// <summary>
        /// Must run before either visibility method or InitialiseRightSideView, since it creates
        /// the PanelList slots, the provider entries and the wrapper they look up. ProvidersList is
        /// static, so only the first instance that finds it empty builds it; later calls add the
        /// three placeholders and nothing else.
        /// </summary>
        public virtual void InitialisePanelView()
        {
            try
            {
                //Initialize all three panel with null.
                for (int i = 0; i < 3; i++)
                {
                    // The three placeholders give PanelList indexes 0 to 2 to assign into, because
                    // InitialiseRightSideView writes the Right slot by index rather than adding to
                    // the list.
                    PanelList.Add(null);
                }

                CultureInformation cultureInformation = new CultureInformation();
                // Each returned node is read for VModelName elements that carry ienable and
                // isworldwide attributes, through the XPath queries below.
                XmlNodeList Node = cultureInformation.RetrieveViewModelInfo();

                string strVM = string.Empty;
                if (ProvidersList.Count == 0)
                {
                    foreach (XmlNode xmlNode in Node)
                    {
                        // Reset for each node, so a node with no matching VModelName leaves strVM
                        // empty, matches no case in the switch and adds nothing.
                        strVM = string.Empty;
                        if (JalneVan_Impl.IsNorthAmericaRegion)
                        {
                            // North America takes the first VModelName with ienable true and
                            // isworldwide false; other regions take the first with isworldwide
                            // true. Disabled names and names of the other group are skipped.
                            if (xmlNode.SelectSingleNode(@"VModelName[@ienable=""true""] [@isworldwide=""false""]") != null)
                            {
                                strVM = xmlNode.SelectSingleNode(@"VModelName[@ienable=""true""] [@isworldwide=""false""]").InnerText;
                            }
                        }
                        else
                            if (xmlNode.SelectSingleNode(@"VModelName[@ienable=""true""] [@isworldwide=""true""]") != null)
                            {
                                strVM = xmlNode.SelectSingleNode(@"VModelName[@ienable=""true""] [@isworldwide=""true""]").InnerText;
                            }

                        // Only these four names create entries, and each new provider gets this
                        // instance as parent. A name that appears in two nodes adds two entries,
                        // and the later FirstOrDefault lookups use only the first of them.
                        switch (strVM)
                        {
                            case "LiveNationViewModel":
                                ProvidersList.Add(new ProviderCustomList("LiveNationViewModel", new LiveNationViewModel(this)));
                                break;
                            case "EMusicViewModel":
                                ProvidersList.Add(new ProviderCustomList("EMusicViewModel", new EMusicViewModel(this)));
                                break;
                            case "BillBoardViewModel":
                                ProvidersList.Add(new ProviderCustomList("BillBoardViewModel", new BillBoardViewModel(this)));
                                break;
                            case "MTVViewModel":
                                ProvidersList.Add(new ProviderCustomList("MTVViewModel", new MTVViewModel(this)));
                                break;
                        }
                    }
                    // Insert places the shared list at the Left index and moves the placeholders
                    // at and after it up one place, so PanelList ends with four entries. This also
                    // runs when no name matched, which leaves an empty list in that slot.
                    PanelList.Insert(Convert.ToInt16(PanelPosition.Left, CultureInfo.InvariantCulture), ProvidersList);
                    // The "JalneVanViewModel" entry wraps this instance as its parent tile.
                    // SetMediaPlayerVisibility and InitialiseRightSideView look it up by that key,
                    // so neither works before this line has run.
                    TempProvidersList.Add(new ProviderCustomList("JalneVanViewModel", new JalneVanViewModel(this)));
                }
            }
            catch (Exception Ex)
            {
                // Any failure, such as a null node list reaching the foreach, is only logged, and
                // the lists stay as far as they got.
                CLog.writeException(Ex.Message, "InitialisePanelView", Ex);
            }
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Reads and writes the static field, so every instance sees the same entries.
        /// SetVisibility raises this property's notice after changing entries so that bindings read
        /// it again.
        /// </summary>
        public ObservableCollection<ProviderCustomList> ProvidersList
        {
            get { return m_ProvidersList; }
            set
            {
                m_ProvidersList = value;
                OnPropertyChanged("ProvidersList");
            }
        }


        private RelayCommand m_VisibleCommand;
        /// <summary>
        /// Created on the first read and reused after that. The command parameter is ignored, and
        /// each execution runs SetMediaPlayerVisibility on this instance.
        /// </summary>
        public RelayCommand VisibleCommand
        {
            get
            {
                if (m_VisibleCommand == null)
                {
                    m_VisibleCommand = new RelayCommand((param) =>
                    {
                        SetMediaPlayerVisibility();
                    });
                }
                return m_VisibleCommand;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Rebuilds both brushes from ARGB hex strings on every call. BrushConverter returns a
        /// SolidColorBrush for a colour string, which the casts rely on. If a conversion fails, the
        /// error is logged and any brush not yet assigned keeps its previous value.
        /// </summary>
        private void SetColor()
        {
            try
            {
                m_brushClickedConverter = new BrushConverter();
                m_brushActive = (SolidColorBrush)m_brushClickedConverter.ConvertFrom("#FF262626");
                m_brushInActive = (SolidColorBrush)m_brushClickedConverter.ConvertFrom("#FF000000");
            }
            catch (Exception Ex)
            {
                CLog.writeException(Ex.Message, "SetColor", Ex);
            }


        }
        /// <summary>
        /// Switches the parent tile from the music control to provider content and highlights the
        /// provider named by viewmodel. On the registered wrapper, m_AggregateTileViewModel is the
        /// tile that built the lists. A null or unknown name stops after the shared reset, so every
        /// provider keeps its previous colour and visibility.
        /// </summary>
        public void SetVisibility(string viewmodel)
        {
            try
            {
                m_AggregateTileViewModel.VisibleContentControl = Visibility.Visible;
                m_AggregateTileViewModel.MusicControlVisiblity = Visibility.Collapsed;
                m_AggregateTileViewModel.FirstVisiblity = Visibility.Hidden;
                
                // This instance's FirstVisiblity is hidden as well. The notices for
                // VisibleContentControl and MusicControlVisiblity are raised on this instance, not
                // on the parent whose values changed.
                FirstVisiblity = Visibility.Hidden;
                OnPropertyChanged("VisibleContentControl");
                OnPropertyChanged("MusicControlVisiblity");
               
                SetColor();
                // The header takes the inactive brush while a provider is shown, and
                // SetMediaPlayerVisibility sets it back to active.
                m_AggregateTileViewModel.BackGroundColorTop = m_brushInActive;
                AggregateTileBaseViewModel _liveNationVM, _EmusicVM, _BillBoardVM, _MTVVM;

                #region US Region
                if (JalneVan_Impl.IsNorthAmericaRegion)
                {
                    // Both entries must exist here. The casts are not null-checked, so a missing
                    // entry throws and the catch logs it after the parent has already been
                    // changed.
                    _liveNationVM = ProvidersList.Where(temp => temp.Key.ToString() == "LiveNationViewModel").Select(temp => temp.Value).FirstOrDefault();
                    _EmusicVM = ProvidersList.Where(temp => temp.Key.ToString() == "EMusicViewModel").Select(temp => temp.Value).FirstOrDefault();

                    if (viewmodel != null)
                    {
                        switch (viewmodel)
                        {
                            // The chosen provider gets the active brush and its panel flag:
                            // LiveNation drives SecondVisiblity and EMusic drives ThirdVisiblity.
                            // Each flag is set both on the entry and on the parent the entry
                            // holds, which is the same tile as m_AggregateTileViewModel here.
                            case "LiveNationViewModel":
                                ((LiveNationViewModel)_liveNationVM).BackGroundColor = m_brushActive;
                                ((EMusicViewModel)_EmusicVM).BackGroundColor = m_brushInActive;
                                ((LiveNationViewModel)_liveNationVM).AggregateTileViewModel.SecondVisiblity = Visibility.Visible;
                                ((LiveNationViewModel)_liveNationVM).SecondVisiblity = Visibility.Visible;
                                ((EMusicViewModel)_EmusicVM).AggregateTileViewModel.ThirdVisiblity = Visibility.Hidden;
                                ((EMusicViewModel)_EmusicVM).ThirdVisiblity = Visibility.Hidden;
                                break;
                            case "EMusicViewModel":
                                ((LiveNationViewModel)_liveNationVM).BackGroundColor = m_brushInActive;
                                ((EMusicViewModel)_EmusicVM).BackGroundColor = m_brushActive;
                                ((LiveNationViewModel)_liveNationVM).AggregateTileViewModel.SecondVisiblity = Visibility.Hidden;
                                ((LiveNationViewModel)_liveNationVM).SecondVisiblity = Visibility.Hidden;
                                ((EMusicViewModel)_EmusicVM).AggregateTileViewModel.ThirdVisiblity = Visibility.Visible;
                                ((EMusicViewModel)_EmusicVM).ThirdVisiblity = Visibility.Visible;
                                break;
                        }
                    }

                    _liveNationVM = null;
                    _EmusicVM = null;

              
                    OnPropertyChanged("ProvidersList");
                }
                #endregion
                #region International Region
                else
                {
                    // Unlike the North American branch, each entry is null-checked here, so a
                    // missing BillBoard or MTV provider is skipped and the other one is still
                    // updated.
                    _BillBoardVM = ProvidersList.Where(temp => temp.Key.ToString() == "BillBoardViewModel").Select(temp => temp.Value).FirstOrDefault();
                    _MTVVM = ProvidersList.Where(temp => temp.Key.ToString() == "MTVViewModel").Select(temp => temp.Value).FirstOrDefault();
                    if (viewmodel != null)
                    {
                        switch (viewmodel)
                        {
                            // BillBoard uses SecondVisiblity and MTV uses ThirdVisiblity,
                            // mirroring LiveNation and EMusic; selecting one hides the other's
                            // panel.
                            case "BillBoardViewModel":
                                if (_BillBoardVM != null)
                                {
                                    ((BillBoardViewModel)_BillBoardVM).BackGroundColor = m_brushActive;
                                    ((BillBoardViewModel)_BillBoardVM).SecondVisiblity = Visibility.Visible;
                                    ((BillBoardViewModel)_BillBoardVM).AggregateTileViewModel.SecondVisiblity = Visibility.Visible;
                                }
                                if (_MTVVM != null)
                                {
                                    ((MTVViewModel)_MTVVM).BackGroundColor = m_brushInActive;
                                    ((MTVViewModel)_MTVVM).ThirdVisiblity = Visibility.Hidden;
                                    ((MTVViewModel)_MTVVM).AggregateTileViewModel.ThirdVisiblity = Visibility.Hidden;
                                }
                                break;
                            case "MTVViewModel":
                                if (_BillBoardVM != null)
                                {
                                    ((BillBoardViewModel)_BillBoardVM).BackGroundColor = m_brushInActive;
                                    ((BillBoardViewModel)_BillBoardVM).SecondVisiblity = Visibility.Hidden;
                                    ((BillBoardViewModel)_BillBoardVM).AggregateTileViewModel.SecondVisiblity = Visibility.Hidden;
                                }
                                if (_MTVVM != null)
                                {
                                    ((MTVViewModel)_MTVVM).ThirdVisiblity = Visibility.Visible;
                                    ((MTVViewModel)_MTVVM).AggregateTileViewModel.ThirdVisiblity = Visibility.Visible;
                                    ((MTVViewModel)_MTVVM).BackGroundColor = m_brushActive;
                                }
                                break;
                        }
                    }

                    _BillBoardVM = null;
                    _MTVVM = null;
                    OnPropertyChanged("ProvidersList");
                }
                #endregion

            }
            catch (Exception Ex)
            {
                // Errors are logged and not rethrown, so a failed switch leaves the tile partly
                // updated.
                CLog.writeException(Ex.Message, "SetVisibility", Ex);
            }
        }

        /// <summary>
        /// Shows the music control on the tile and deselects every provider of the region. It works
        /// through the wrapper registered in TempProvidersList, so InitialisePanelView must have
        /// run first. Otherwise the wrapper is null, reading its field throws, and the catch logs
        /// the error.
        /// </summary>
        public void SetMediaPlayerVisibility()
        {
            try
            {
                AggregateTileBaseViewModel JalneVanVM_ = TempProvidersList.Where(temp => temp.Key.ToString() == "JalneVanViewModel").Select(temp => temp.Value).FirstOrDefault();
                FirstVisiblity = Visibility.Visible;
                OnPropertyChanged("VisibleContentControl");
                OnPropertyChanged("MusicControlVisiblity");
                SetColor();

                // The wrapper's parent is the tile that built the lists. When it is set, that tile
                // gets the active header brush, hides provider content and shows the music
                // control. A wrapper with no parent only sets this instance's header to the
                // inactive brush.
                if (((JalneVanViewModel)JalneVanVM_).m_AggregateTileViewModel != null)
                {
                    ((JalneVanViewModel)JalneVanVM_).m_AggregateTileViewModel.BackGroundColorTop = m_brushActive;
                    ((JalneVanViewModel)JalneVanVM_).m_AggregateTileViewModel.VisibleContentControl = Visibility.Collapsed;
                    ((JalneVanViewModel)JalneVanVM_).m_AggregateTileViewModel.MusicControlVisiblity = Visibility.Visible;
                    ((JalneVanViewModel)JalneVanVM_).m_AggregateTileViewModel.FirstVisiblity = Visibility.Visible;
                }
                else
                {
                    BackGroundColorTop = m_brushInActive;
                    OnPropertyChanged("BackGroundColorTop");
                }
                #region US Region
                if (JalneVan_Impl.IsNorthAmericaRegion)
                {
                    // Every provider of the region gets the inactive brush, and its panel flag is
                    // hidden on both the entry and its parent. As in SetVisibility's North
                    // American branch, both entries must exist, or the method ends in the catch.
                    var livenationVM = ProvidersList.Where(temp => temp.Key.ToString() == "LiveNationViewModel").Select(temp => temp.Value).FirstOrDefault();
                    ((LiveNationViewModel)livenationVM).BackGroundColor = m_brushInActive;
                    var emusicVM = ProvidersList.Where(temp => temp.Key.ToString() == "EMusicViewModel").Select(temp => temp.Value).FirstOrDefault();
                    ((EMusicViewModel)emusicVM).BackGroundColor = m_brushInActive;

                    ((LiveNationViewModel)livenationVM).SecondVisiblity = Visibility.Hidden;
                    ((LiveNationViewModel)livenationVM).AggregateTileViewModel.SecondVisiblity = Visibility.Hidden;
                    ((EMusicViewModel)emusicVM).AggregateTileViewModel.ThirdVisiblity = Visibility.Hidden;
                    ((EMusicViewModel)emusicVM).ThirdVisiblity = Visibility.Hidden;
                    livenationVM = null;
                    emusicVM = null;
                    JalneVanVM_ = null;
                }
                #endregion
                #region International Region
                else
                {

                    // These casts are not null-checked, unlike SetVisibility's international
                    // branch, so a missing BillBoard or MTV entry throws and is logged.
                    var BillBoardVM = ProvidersList.Where(temp => temp.Key.ToString() == "BillBoardViewModel").Select(temp => temp.Value).FirstOrDefault();
                    ((BillBoardViewModel)BillBoardVM).BackGroundColor = m_brushInActive;
                    var MTVVM = ProvidersList.Where(temp => temp.Key.ToString() == "MTVViewModel").Select(temp => temp.Value).FirstOrDefault();
                    ((MTVViewModel)MTVVM).BackGroundColor = m_brushInActive;

                    ((BillBoardViewModel)BillBoardVM).SecondVisiblity = Visibility.Hidden;
                    ((BillBoardViewModel)BillBoardVM).AggregateTileViewModel.SecondVisiblity = Visibility.Hidden;
                    ((MTVViewModel)MTVVM).ThirdVisiblity = Visibility.Hidden;
                    ((MTVViewModel)MTVVM).AggregateTileViewModel.ThirdVisiblity = Visibility.Hidden;
                    BillBoardVM = null;
                    JalneVanVM_ = null;
                    MTVVM = null;
                }
                #endregion

            }
            catch (Exception Ex)
            {
                // This is logged under the same tag as SetVisibility, so log entries from both
                // methods share that name.
                CLog.writeException(Ex.Message, "SetVisibility", Ex);
            }

        }
        #endregion
    }

    #region LiveNationContentViewModel
    /// <summary>
    /// Content for the Right panel when LiveNation is chosen. Only NavigateUri carries behaviour,
    /// and the processing overrides do nothing but return true.
    /// </summary>
    class LiveNationContentViewModel : AggregateTileBaseViewModel
    {
        private Uri m_NavigateUri;
        private CultureInformation m_CultureInformation = new CultureInformation();
        #region Constructor
        public LiveNationContentViewModel()
        {

        }
        #endregion

        #region Methods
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
        #endregion

        #region Propeties

        public Uri NavigateUri
        {
            // Reads the LiveNationUrl setting on every call and replaces the stored value, so a
            // value passed to the setter is overwritten by the next read. The Uri constructor
            // throws for null or for a string that is not an absolute URI, and that exception
            // reaches the caller.
            get
            {
                string url = m_CultureInformation.RetrieveCultureInfo("LiveNationUrl");
                m_NavigateUri = new Uri(url);
                return m_NavigateUri;
            }
            set
            {
                m_NavigateUri = value;
                OnPropertyChanged("NavigateUri");
            }
        }
        #endregion
    }
    #endregion

    #region LiveNationViewModel
    /// <summary>
    /// A list entry for LiveNation. AggregateTileViewModel is the JalneVanViewModel passed in when
    /// the list was built.
    /// </summary>
    class LiveNationViewModel : AggregateTileBaseViewModel
    {
        #region Private Variables
        /// <summary>
        /// InitialiseRightSideView writes this tile's Right panel slot, and the visibility methods
        /// set its SecondVisiblity through the property below.
        /// </summary>
        private AggregateTileBaseViewModel m_AggregateTileViewModel;
        private MusicRegistryInfo m_registry = new MusicRegistryInfo();
        private CultureInformation m_CultureInformation = new CultureInformation();
        #endregion

        #region Constructor
        public LiveNationViewModel()
        {
        }
        public LiveNationViewModel(AggregateTileBaseViewModel aggregateTileViewModel)
        {
            m_AggregateTileViewModel = aggregateTileViewModel;
        }
        #endregion

        #region Public Properties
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
        #endregion

        #region Methods
        public override bool Preprocess()
        {
            return true;
        }

        /// <summary>
        /// Highlights LiveNation through the registered JalneVanViewModel first, then puts a new
        /// content view model in the parent's Right panel slot. The slot must already exist, or the
        /// indexer throws and the error is logged.
        /// </summary>
        public void InitialiseRightSideView()
        {
            try
            {
              
                // If no wrapper is registered, the cast yields null and the SetVisibility call
                // throws, so the Right slot is left unfilled.
                AggregateTileBaseViewModel JalneVanVM_ = TempProvidersList.Where(temp => temp.Key == "JalneVanViewModel").Select(temp => temp.Value).FirstOrDefault();
                ((JalneVanViewModel)JalneVanVM_).SetVisibility("LiveNationViewModel");

                // A new content view model is made on every call and replaces whatever the Right
                // slot held.
                LiveNationContentViewModel _LiveNationContentVM = new LiveNationContentViewModel();

                // Convert.ToInt16 turns PanelPosition.Right into the slot index.
                m_AggregateTileViewModel.PanelList[Convert.ToInt16(PanelPosition.Right, CultureInfo.InvariantCulture)] = _LiveNationContentVM;
                JalneVanVM_ = null;
            }
            catch (Exception Ex)
            {
                // The log carries a fixed message rather than Ex.Message, and the exception itself
                // is passed along with it.
                CLog.writeException(" Initialize right side view", "Music Tile", Ex);
            }
        }
        public override bool Postprocess()
        {
            return true;
        }
        #endregion
    }
    #endregion

    #region MTVContentViewModel
    /// <summary>
    /// Same shape as LiveNationContentViewModel but reads the MTVUrl setting. It can also hold a
    /// parent tile passed to its second constructor.
    /// </summary>
    class MTVContentViewModel : AggregateTileBaseViewModel
    {
        #region private Variables
        private Uri m_NavigateUri;
        private AggregateTileBaseViewModel m_AggregateTileViewModel;
        private CultureInformation m_CultureInformation = new CultureInformation();

        #endregion

        #region Constructor
        public MTVContentViewModel()
        {

        }
        public MTVContentViewModel(AggregateTileBaseViewModel aggregateTileViewModel)
        {
            try
            {
                m_AggregateTileViewModel = aggregateTileViewModel;
            }
            catch (Exception Ex)
            {
                CLog.writeException(Ex.Message, "MTVContentViewModel", Ex);
            }

        }
        #endregion

        #region Methods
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
        #endregion

        #region Properties
        public Uri NavigateUri
        {
            // Like LiveNation's, the value is rebuilt from the MTVUrl setting on every read, so a
            // value given to the setter lasts only until the next get.
            get
            {
                string url = m_CultureInformation.RetrieveCultureInfo("MTVUrl");
                m_NavigateUri = new Uri(url);
                return m_NavigateUri;
            }
            set
            {
                m_NavigateUri = value;
                OnPropertyChanged("NavigateUri");
            }
        }
        #endregion
    }
    #endregion

}
