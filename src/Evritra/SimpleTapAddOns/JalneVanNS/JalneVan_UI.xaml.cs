using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MediaSources;
using System.Windows.Resources;
using Evritra.TVT.Core.Logging;
using Evritra.SimpleTapAddOns.JalneVanNS.Model;
using Evritra.SimpleTapAddOns.JalneVanNS.ViewModel;
using Evritra.SimpleTapAddOns.JalneVanNS.Helper;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Collections;
using System.Reflection;
using WMPLib;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Xml.Linq;
using Microsoft.WindowsAPICodePack.Shell;
using CoverListView;
using System.Timers;
using System.Windows.Threading;

namespace Evritra.SimpleTapAddOns.JalneVanNS
{
    /// <summary>
    /// Interaction logic for JalneVan_UI.xaml
    /// </summary>
    public partial class JalneVan_UI : System.Windows.Controls.UserControl, IDisposable
    {
        #region Constants
        private const string StrPlayButton = "playButton";
        private const string EmptyString = "";
        private const int LengthTwo = 2;
        private const string Star = "*";
        private const int MinusOne = -1;
        /// <summary>
        /// Constant for the Rounded Label value
        /// </summary>
        private const string RoundedLabel = "RoundedLabel";
        #endregion

        #region Constants
        /// <summary>
        /// Constant string for Path of the Gallery Inact image
        /// </summary>
        private const string StrGalleryInact = "pack://application:,,/JalneVan;component/Images/GalleryInact.png";
        /// <summary>
        /// Constant string for Path of the Gallery Act image
        /// </summary>
        private const string StrGalleryAct = "pack://application:,,/JalneVan;component/Images/GalleryAct.png";
        /// <summary>
        /// Constant string for Path of the Gallery Hover image
        /// </summary>
        private const string StrGalleryHover = "pack://application:,,/JalneVan;component/Images/GalleryRollo.png";
        /// <summary>
        /// Constant string for Path of the List Inact image
        /// </summary>
        private const string StrListInact = "pack://application:,,/JalneVan;component/Images/ListInact.png";
        /// <summary>
        /// Constant string for Path of the List Act image
        /// </summary>
        private const string StrListAct = "pack://application:,,/JalneVan;component/Images/ListAct.png";
        /// <summary>
        /// Constant string for Path of the List Hover image
        /// </summary>
        private const string StrListHover = "pack://application:,,/JalneVan;component/Images/ListRollo.png";
        /// <summary>
        /// Constant string for Path of the Max Inact image
        /// </summary>
        private const string StrMaxInact = "pack://application:,,/JalneVan;component/Images/MaxInact.png";
        /// <summary>
        /// Constant string for Path of the Max Act image
        /// </summary>
        private const string StrMaxAct = "pack://application:,,/JalneVan;component/Images/MaxAct.png";
        /// <summary>
        /// Constant string for Path of the Max Hover image
        /// </summary>
        private const string StrMaxHover = "pack://application:,,/JalneVan;component/Images/MaxRollo.png";
        /// <summary>
        /// Constant string for Path of the Maximize Inact image
        /// </summary>
        private const string StrMaximizeInact = "pack://application:,,/JalneVan;component/Images/MaximizeInact.png";
        /// <summary>
        /// Constant string for Path of the Maximize Act image
        /// </summary>
        private const string StrMaximizeAct = "pack://application:,,/JalneVan;component/Images/MaximizeAct.png";
        /// <summary>
        /// Constant string for Path of the Maximize Hover image
        /// </summary>
        private const string StrMaximizeHover = "pack://application:,,/JalneVan;component/Images/MaximizeRollo.png";
        /// <summary>
        /// Constant string for Path of the Restore Inact image
        /// </summary>
        private const string StrRestoreInact = "pack://application:,,/JalneVan;component/Images/RestoreInact.png";
        /// <summary>
        /// Constant string for Path of the Restore Act image
        /// </summary>
        private const string StrRestoreAct = "pack://application:,,/JalneVan;component/Images/RestoreAct.png";
        /// <summary>
        /// Constant string for Path of the Restore Hover image
        /// </summary>
        private const string StrRestoreHover = "pack://application:,,/JalneVan;component/Images/RestoreRollo.png";
        /// <summary>
        /// Constant string for Gallery Button 
        /// </summary>
        private const string StrGalleryButton = "galleryButton";
        /// <summary>
        /// Constant string for the sort column. Holds the value to sort the column.
        /// </summary>
        private const string StrSortColumn = "SortColumn";
        /// <summary>
        /// Constant string for the sort direction. Holds the direction for column sorting.
        /// </summary>
        private const string StrSortDirection = "SortDirection";
        /// <summary>
        /// Constant string for Ascending sorting order
        /// </summary>
        private const string StrAscending = "Ascending";
        /// <summary>
        /// Constant string for interop DLL
        /// </summary>
        private const string StrInteropdll = "Interop.WMPLib.dll";
        /// <summary>
        /// Constant string for all dll
        /// </summary>
        private const string Strdll = "*.dll";
        /// <summary>
        /// Constant string for Source
        /// </summary>
        private const string StrSource = "Source";
        /// <summary>
        /// Constant string for the Search tool tip
        /// </summary>
        private const string StrSearchTooltip = "JalneVanUISearchTooltip";
        /// <summary>
        /// Constant string for the Go conetnet
        /// </summary>
        private const string StrGoContent = "JalneVanUIGoContent";
        /// <summary>
        /// Constant string for the Go tool tip
        /// </summary>
        private const string StrGoToolTip = "JalneVanUIGoTooltip";
        /// <summary>
        /// Constant string for the Heading conetnet
        /// </summary>
        private const string StrHeadingContent = "JalneVanUIHeadingContent";
        /// <summary>
        /// Constant string for the Heading tool tip
        /// </summary>
        private const string StrHeadingToolTip = "JalneVanUIHeadingToolTip";
        /// <summary>
        /// Constant string for the Ui image tool tip
        /// </summary>
        private const string StrUIImageToolTip = "JalneVanUIImageTooltip";
        /// <summary>
        /// Constant string for the max image tooltip
        /// </summary>
        private const string StrUIMaxToolTip = "JalneVanUIMaxTooltip";
        /// <summary>
        /// Constant string for the gallery image tooltip
        /// </summary>
        private const string StrUIGalleryToolTip = "JalneVanUIGalleryTooltip";
        /// <summary>
        /// Constant string for Heading property. 
        /// </summary>
        private const string PropHeading = "PropHeading";
        /// <summary>
        /// Constant string to hold the value for the music heading
        /// </summary>
        private const string StrHeading = "Media Player Library";
        /// <summary>
        /// Constant string for the Track column
        /// </summary>
        private const string StrTrack = "Track";
        /// <summary>
        /// Constant string for the title column..
        /// </summary>
        private const string StrTitle = "Title";
        /// <summary>
        /// Constant string for the Artist column.
        /// </summary>
        private const string StrArtist = "Artist";
        /// <summary>
        /// Constant string for the Genre column.
        /// </summary>
        private const string StrGenre = "Genre";
        /// <summary>
        /// Constant string for Media Type
        /// </summary>
        private const string StrMediaType = "MediaType";
        /// <summary>
        /// Constant string for audio
        /// </summary>
        private const string Straudio = "audio";
        /// <summary>
        /// Constant string for audio file
        /// </summary>
        private const string StrAudio = "Audio";
        /// <summary>
        /// Constant string for Original Index
        /// </summary>
        private const string StrOriginalIndex = "OriginalIndex";
        /// <summary>
        /// Constant string for MP3 format 
        /// </summary>
        private const string StrMp3 = "*.mp3";
        /// <summary>
        /// Constant string for All Music 
        /// </summary>
        private const string StrAllMusic = "All Music";
        /// <summary>
        /// Constant string for worker_Completed
        /// </summary>
        private const string StrWorkerCompleted = "worker_Completed";
        /// <summary>
        /// Constant string for Source URL
        /// </summary>
        private const string StrSourceUrl = "SourceURL";
        /// <summary>
        /// Constant string for workerGUI_Completed
        /// </summary>
        private const string StrWorkerGUICompleted = "workerGUI_Completed";
        /// <summary>
        /// Constant string for playlist
        /// </summary>
        private const string StrPlaylist = "Playlist";
        /// <summary>
        /// Constant string for full
        /// </summary>
        private const string StrFullAccess = "full";
        /// <summary>
        /// Constant string for JalneVan Path.
        /// </summary>
        private const string StrJalneVanPath = "\\Evritra\\SimpleTap\\JalneVan";
        /// <summary>
        /// Constant string for Release year.
        /// </summary>
        private const string StrReleaseDateYear = "ReleaseDateYear";
        /// <summary>
        /// Constant string for Album
        /// </summary>
        private const string StrAlbum = "Album";
        /// <summary>
        /// Constant string for picture of WM.
        /// </summary>
        private const string StrWMPicture = "WM/Picture";
        /// <summary>
        /// Constant string for local host.
        /// </summary>
        private const string StrLocalHost = "localhost/";
        /// <summary>
        /// Constant string for Selected TextBlock.
        /// </summary>
        private const string StrlabelSelectedTextblk = "labelSelectedTextBlock";
        /// <summary>
        /// Constant string for title of the window.
        /// </summary>
        private const string StrWindowTitle = "WindowTitle";
        /// <summary>
        /// Constant string for window message.
        /// </summary>
        private const string StrWindowMessage = "WindowMessage";
        /// <summary>
        /// Constant string for the minimize view tooltip.
        /// </summary>
        private const string StrMinimizeView = "MinimizeView";
        #endregion

        #region Constant
        /// <summary>
        /// Constant integer for the Ten percentage of progress bar
        /// </summary>
        private const int TenPercentProgress = 10;
        /// <summary>
        /// Constant for Twenty Percent
        /// </summary>
        private const int TwentyPercentProgress = 20;
        /// <summary>
        /// width of media element.
        /// </summary>
        private const double MediaElementWidth = 700;
        /// <summary>
        /// Constant for zero percent.
        /// </summary>
        private const int ZeroPercentProgress = 0;
        /// <summary>
        /// Constant for hundred percent.
        /// </summary>
        private const int HundredPercentProgress = 100;
        #region column width
        /// <summary>
        /// Constant for int zero.
        /// </summary>
        private const int TrackZero = 0;
        /// <summary>
        /// Constant for play button width
        /// </summary>
        private const int PlayButtonWidth = 30;
        /// <summary>
        /// Constant for track width
        /// </summary>
        private const int TrackWidth = 36;
        /// <summary>
        /// Constant for title width
        /// </summary>
        private const int TitleWidth = 300;
        /// <summary>
        /// Constant for artist width
        /// </summary>
        private const int ArtistWidth = 80;
        /// <summary>
        /// Constant for album width 
        /// </summary>
        private const int AlbumWidth = 125;
        /// <summary>
        /// Constant for genre width
        /// </summary>
        private const int GenreWidth = 80;
        #endregion
        /// <summary>
        /// Constant interval in milliseconds for the playlist timer
        /// </summary>
        private const int DispatcherTime = 5;
        /// <summary>
        /// Constant for Height deducted from Screen Resolution.
        /// </summary>
        private const double DeductedHeight = 100;
        #endregion

        #region Private variables

        Hashtable m_watcherFiles = new Hashtable();
        /// <summary>
        /// JalneVan_UI.SourceActive Event
        /// </summary>
        public event EventHandler SourceActive;
        /// <summary>
        /// JalneVan_UI.ShowContent event
        /// </summary>
        public event EventHandler<ShowContentEventArgs> ShowContent;
        /// <summary>
        /// JalneVan_UI.HideContent event
        /// </summary>
        public event EventHandler<ShowContentEventArgs> HideContent;
        public event EventHandler<SourceWorkingEventArgs> SourceWorking;
        public event EventHandler<MediaAddedEventArgs> MediaAdded;
        private SourceWorkingEventArgs m_busy = new SourceWorkingEventArgs() { IsBusy = true };
        private SourceWorkingEventArgs m_complete = new SourceWorkingEventArgs() { IsBusy = false };
        private CultureInformation m_objCultureInformation = new CultureInformation();
        private JalneVanViewModel m_objJalneVanViewModel = new JalneVanViewModel();
        private GridLength m_zeroGridLength = new GridLength(0);
        #endregion

        #region variables.
        private BitmapImage m_GalleryInact;
        private BitmapImage m_GalleryAct;
        private BitmapImage m_GalleryHover;
        private BitmapImage m_ListInact;
        private BitmapImage m_ListAct;
        private BitmapImage m_ListHover;
        private BitmapImage m_MaxInact;
        private BitmapImage m_MaxAct;
        private BitmapImage m_MaxHover;
        private BitmapImage m_MaximizeInact;
        private BitmapImage m_MaximizeAct;
        private BitmapImage m_MaximizeHover;
        private BitmapImage m_RestoreInact;
        private BitmapImage m_RestoreAct;
        private BitmapImage m_RestoreHover;
        private List<SourceData> m_Sources;
        private bool m_sourceActiveRequest = false;
        private IMediaSource m_last_selected;
        private string m_currentAlbumHash;
        private string m_currentAlbumImage;
        private IWMPPlaylistArray m_queryPlaylists;
        private IWMPPlaylist m_queryCurrentPlaylist;
        private int m_queryPlaylistIndex;
        private volatile bool m_GettingAudioFiles = false;
        private IWMPPlaylist m_queryFiles;
        private IWMPMedia m_queryCurrentFile;
        private int m_queryFilesIndex;
        private BackgroundWorker m_workerGUI = null;
        private ShellLibrary m_shellLibraries = null;
        private List<FileSystemWatcher> m_fileWatchers = new List<FileSystemWatcher>();
        private BackgroundWorker m_worker = null;
        private bool m_sourceActive = false;
        private WMPLib.WindowsMediaPlayer m_mediaplayerclass = null;
        private WMPLib.IWMPMediaCollection2 m_mediaCollection = null;
        private IWMPPlaylist m_AllFilesPlaylist = null;
        private IWMPPlaylistArray m_AllPlaylists = null;
        private bool m_fullMediaPlayerAccess = false;
        private Hashtable m_mediaDataObjects = null;
        private DispatcherTimer m_newPlaylistTimer = null;
        private IMediaListView m_cf;
        private IMediaSource m_obj;

        private bool m_isGalleryView = false;
        private bool m_isMaximized = false;
        private GridLengthAnimation m_maximizeAnimation;
        private GridLength m_defaultGridLength;
        private bool m_launchPlaylist = false;
        private bool m_restartWorkerGUI = false;
        private readonly object m_albumPictureLock = new object();

        #endregion
        #region Properties

        public Window Owner { get; set; }
        /// <summary>
        /// JalneVan_UI.Rank Property
        /// </summary>
        public int Rank
        {
            get { return 5; }
        }
        /// <summary>
        /// JalneVan_UI.Heading Property
        /// </summary>
        public string Heading
        {
            get { return StrHeading; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// JalneVan_UI Default Constructor
        /// </summary>
        public JalneVan_UI()
        {
            // Both screen-size lookups go through Windows Forms, so the heights follow the primary
            // monitor only. The list view is 100 units shorter than the screen (1080 becomes 980),
            // and the right-hand content takes the full height.
            try
            {
                InitializeComponent();
                CoverListView.Height = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height - DeductedHeight;
                rightcontent.Height = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height;
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so a half-built control can still be shown.
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        #endregion
        #region Private Methods

        private void JalneVan_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Every image for the three toggle buttons is created once here. The hover and
                // leave handlers later compare Source against these same instances, so they must
                // not be re-created elsewhere.
                m_GalleryInact = new BitmapImage(new Uri(StrGalleryInact));
                m_GalleryAct = new BitmapImage(new Uri(StrGalleryAct));
                m_GalleryHover = new BitmapImage(new Uri(StrGalleryHover));
                m_ListInact = new BitmapImage(new Uri(StrListInact));
                m_ListAct = new BitmapImage(new Uri(StrListAct));
                m_ListHover = new BitmapImage(new Uri(StrListHover));
                m_MaxInact = new BitmapImage(new Uri(StrMaxInact));
                m_MaxAct = new BitmapImage(new Uri(StrMaxAct));
                m_MaxHover = new BitmapImage(new Uri(StrMaxHover));
                m_MaximizeInact = new BitmapImage(new Uri(StrMaximizeInact));
                m_MaximizeAct = new BitmapImage(new Uri(StrMaximizeAct));
                m_MaximizeHover = new BitmapImage(new Uri(StrMaximizeHover));
                m_RestoreInact = new BitmapImage(new Uri(StrRestoreInact));
                m_RestoreAct = new BitmapImage(new Uri(StrRestoreAct));
                m_RestoreHover = new BitmapImage(new Uri(StrRestoreHover));

                maxButtonImage1.Source = m_MaxAct;
                maxButtonImage1.ToolTip = m_objCultureInformation.RetrieveCultureInfo(StrUIMaxToolTip);
                
                // The gallery button starts in list mode, which matches m_isGalleryView being
                // false.
                galleryButtonImage.Source = m_ListAct;
                galleryButtonImage.ToolTip = m_objCultureInformation.RetrieveCultureInfo(StrGalleryButton);
                
                this.MouseDown += new MouseButtonEventHandler(window_MouseDown);

                // The music player shares this panel's list view, so it must be assigned before
                // the sort defaults and the source plug-in setup below.
                MusicPlayerControl.CoverListView = this.CoverListView;
                // A default sort of ascending by album is applied only when no sort was restored
                // earlier.
                if (CoverListView.LastSortedColumn == null || CoverListView.LastSortedColumn == string.Empty)
                {
                    this.CoverListView.SetLastSortedColumn(StrSortColumn, StrAlbum);
                }
                if (CoverListView.LastSortedDirection == null || CoverListView.LastSortedDirection == string.Empty)
                {
                    this.CoverListView.SetLastSortedDirection(StrSortDirection, StrAscending);
                }
                
                //initialize control events
                MusicPlayerControl.SourceWorking += new EventHandler<SourceWorkingEventArgs>(MainWindow_SourceWorking);

                // UserControl is the x:Name of this control in XAML, so this subscribes to this
                // control's own SourceWorking event.
                UserControl.SourceWorking += new EventHandler<SourceWorkingEventArgs>(MainWindow_SourceWorking);
                m_Sources = new List<SourceData>();
                //load source dlls
                //get code base
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                //fix up url-like string to something good
                UriBuilder uri = new UriBuilder(codeBase);
                // CodeBase is a file URL. It is unescaped so that folder names containing spaces
                // or other escaped characters resolve to real paths.
                string path = Uri.UnescapeDataString(uri.Path);
                //just keep the directory
                path = System.IO.Path.GetDirectoryName(path);
                //load interface source
                DirectoryInfo di = new DirectoryInfo(path);
                // for each dll in folder
                foreach (FileInfo fi in di.GetFiles(Strdll))
                {
                    // ignore the media player interop assembly
                    if (fi.Name != StrInteropdll)
                    {
                        try
                        {
                            //try to load the assembly
                            Assembly a = Assembly.LoadFrom(fi.FullName);
                            // LoadFrom or GetTypes throws if a DLL cannot be loaded. That exception
                            // is logged and the scan goes on with the next DLL.
                            Type[] ts = a.GetTypes();
                            //scan to find the source type
                            for (int i = 0; i < ts.Length; i++)
                            {
                                // The type is found by its simple name alone. In each assembly, the
                                // first type called Source is the one used.
                                if (ts[i].Name.Equals(StrSource))
                                {
                                    //create an instance of the source class.
                                    m_obj = Activator.CreateInstance(ts[i]) as IMediaSource;
                                    // Handlers are attached and the list view is initialized
                                    // every time a Source type is found, even when it does not
                                    // implement IMediaSource. If several assemblies contain one,
                                    // this runs once per assembly, which starts another player and
                                    // another startup worker each time.
                                    this.SourceActive += new EventHandler(MainWindow_SourceActive);
                                    this.SourceWorking += new EventHandler<SourceWorkingEventArgs>(MainWindow_SourceWorking);
                                    this.InitializeCoverListView(this.CoverListView);

                                    if (m_obj == null)
                                    {
                                        break;
                                    }
                                    // m_last_selected keeps the most recently loaded source. Later
                                    // assemblies overwrite it.
                                    m_last_selected = m_obj;
                                    break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
                        }
                    }
                }

                // Localized strings are applied only after plug-in loading, so they replace
                // anything InitializeCoverListView set earlier.
                searchBox.ToolTip = m_objCultureInformation.RetrieveCultureInfo(StrSearchTooltip);
                btnGo.Content = m_objCultureInformation.RetrieveCultureInfo(StrGoContent);
                btnGo.ToolTip = m_objCultureInformation.RetrieveCultureInfo(StrGoToolTip);
                lblHeading.Content = m_objCultureInformation.RetrieveCultureInfo(StrHeadingContent);
                lblHeading.ToolTip = m_objCultureInformation.RetrieveCultureInfo(StrHeadingToolTip);
                imgHeading.ToolTip = m_objCultureInformation.RetrieveCultureInfo(StrUIImageToolTip);
                maxButtonImage1.ToolTip = m_objCultureInformation.RetrieveCultureInfo(StrUIMaxToolTip);
                galleryButtonImage.ToolTip = m_objCultureInformation.RetrieveCultureInfo(StrUIGalleryToolTip);
                maxButtonImage1.ToolTip = m_objCultureInformation.RetrieveCultureInfo(StrUIMaxToolTip);
                searchBox.RoundedLabel.Content = m_objCultureInformation.RetrieveCultureInfo(StrSearchTooltip);
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// Initializes the media list view, the media player and the background workers.
        /// </summary>
        public bool InitializeCoverListView(IMediaListView mediaListView)
        {
            try
            { 
                // The list view must be stored before the workers start, because their progress
                // handlers add items to it.
                m_cf = mediaListView;
                // The player COM object and its collection back every library query. If the
                // collection cast fails, m_mediaCollection stays null and the later calls that use
                // it throw, and those exceptions are logged.
                m_mediaplayerclass = new WMPLib.WindowsMediaPlayer();
                if (m_mediaplayerclass != null)
                {
                    m_mediaCollection = m_mediaplayerclass.mediaCollection as WMPLib.IWMPMediaCollection2;
                }
                // This table caches MediaData or player media objects, keyed by file path or
                // source URL. Both workers and the watcher threads read it and write to it, so it
                // is synchronized.
                m_mediaDataObjects = Hashtable.Synchronized(new Hashtable());

                // The search box starts out showing the localized placeholder. The search handlers
                // treat that same text as if the box were empty.
                searchBox.Text = m_objCultureInformation.RetrieveCultureInfo(RoundedLabel);
                this.txtHeadingPanel.Text = m_objCultureInformation.RetrieveCultureInfo(PropHeading);

                searchBox.HorizontalAlignment = HorizontalAlignment.Left;

                searchBox.KeyUp += new KeyEventHandler(searchBox_KeyUp);

                // This timer is a one-shot delay of 5 ms. It is created stopped, and its tick
                // handler stops it before doing anything else.
                m_newPlaylistTimer = new DispatcherTimer();
                m_newPlaylistTimer.Interval = TimeSpan.FromMilliseconds(DispatcherTime);
                m_newPlaylistTimer.Tick += new EventHandler(PlaylistTimerTick);
                m_newPlaylistTimer.Stop();

                // The startup worker runs immediately. The GUI worker is only set up here and is
                // started later, by SetSourceActive.
                startBackgroundWorker();
                setupBackgroundWorkerGUI();
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
            // The method always returns true, even when initialization failed and the failure was
            // logged.
            return true;
        }
        /// <summary>
        /// JalneVan_UI.Uninitialize method
        /// </summary>
        public void Uninitialize()
        {
            try
            {
                if (m_workerGUI != null)
                {
                    // Cancelling is only a request. The worker stops when its loop next checks
                    // CancellationPending.
                    m_workerGUI.CancelAsync();
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// JalneVan_UI.Dispose method
        /// </summary>
        public void Dispose()
        {
            try
            {
                // The watchers and the shell library are disposed. The workers are only released
                // here and are not cancelled. Any run already in progress continues.
                foreach (FileSystemWatcher fileWatcher in m_fileWatchers)
                {
                    fileWatcher.Dispose();
                }
                m_fileWatchers.Clear();
                if (m_shellLibraries != null)
                {
                    m_shellLibraries.Dispose();
                }
                if (m_worker != null)
                {
                    m_worker = null;
                }
                if (m_workerGUI != null)
                {
                    m_workerGUI = null;
                }
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// JalneVan_UI.SetSourceActive method
        /// </summary>
        /// <param name="isActive">bool variable used to set the source active</param>
        public void SetSourceActive(bool isActive)
        {
            try
            {
                // Activating the source always empties the view. The columns are rebuilt only on
                // the first activation after a deactivation.
                if (isActive)
                {
                    m_cf.ClearAllItems();
                    if (!m_sourceActive)
                    {
                        m_sourceActive = true;
                        m_cf.RemoveAllColumns();
                        // The column widths add up to 651 (30 + 36 + 300 + 80 + 125 + 80).
                        m_cf.AddPlayButtonColumnToView(PlayButtonWidth, false);
                        m_cf.AddColumnToView(StrTrack, TrackWidth);
                        m_cf.AddColumnToView(StrTitle, TitleWidth);
                        m_cf.AddColumnToView(StrArtist, ArtistWidth);
                        m_cf.AddColumnToView(StrAlbum, AlbumWidth);
                        m_cf.AddColumnToView(StrGenre, GenreWidth);
                    }
                    // While the startup worker scans, the GUI worker waits: both use the query
                    // fields, and worker_Completed activates the source again when the scan ends.
                    if (m_workerGUI != null && (m_worker == null || !m_worker.IsBusy))
                    {
                        // If the GUI worker is still running, it is cancelled rather than started
                        // again. workerGUI_Completed sees the restart flag and restarts it with
                        // the current playlist selection, so only one run is ever active.
                        if (m_workerGUI.IsBusy)
                        {
                            m_restartWorkerGUI = true;
                            m_workerGUI.CancelAsync();
                        }
                        else
                        {
                            startBackgroundWorkerGUI();
                        }
                    }
                }
                else
                {
                    m_sourceActive = false;
                    ((Label)allmusicButton.Content).Foreground = MediaColors.DefaultSelection;
                    ((Label)allmusicButton.Content).FontWeight = FontWeights.Normal;
                }
                // Clearing this flag allows sendSourceActiveRequest to raise SourceActive again.
                m_sourceActiveRequest = false;
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// JalneVan_UI.AddMedia method
        /// </summary>
        /// <param name="eventArgs">MediaAddedEventArgs variable used to load playlist </param>
        public void AddMedia(MediaAddedEventArgs eventArgs)
        {
            AddMedia(eventArgs, false);
        }
        /// <summary>
        /// JalneVan_UI.AddMedia method
        /// </summary>
        /// <param name="eventArgs">MediaAddedEventArgs variable used to load playlist</param>
        /// <param name="inWorkerThread">bool variable to which checks if worker is enabled or not</param>
        public void AddMedia(MediaAddedEventArgs eventArgs, bool inWorkerThread)
        {
            try
            {
                if (m_mediaDataObjects != null)
                {
                    // Any cached entry is removed first, so the lookup just below always finds
                    // nothing. Every call therefore adds the file to the player collection again
                    // and re-reads its tags.
                    if (m_mediaDataObjects.ContainsKey(eventArgs.FileName))
                    {
                        m_mediaDataObjects.Remove(eventArgs.FileName);
                    }
                    if (m_mediaDataObjects[eventArgs.FileName] == null)
                    {
                        try
                        {
                            // If the collection rejects the file, the catch stores null and the
                            // file is skipped.
                            m_mediaDataObjects[eventArgs.FileName] = m_mediaCollection.add(eventArgs.FileName);
                        }
                        catch
                        {
                            m_mediaDataObjects[eventArgs.FileName] = null;
                        }
                        if (m_mediaDataObjects[eventArgs.FileName] != null)
                        {
                            IWMPMedia wmpMedia = m_mediaDataObjects[eventArgs.FileName] as IWMPMedia;

                            if (wmpMedia != null)
                            {
                                // Only media whose MediaType starts with "audio" (case-sensitive)
                                // are listed. Anything else is taken back out of the collection,
                                // and its cache entry is cleared.
                                if (
                                    wmpMedia.getItemInfo(StrMediaType) != null &&
                                    wmpMedia.getItemInfo(StrMediaType).StartsWith(Straudio, StringComparison.Ordinal)
                                    )
                                {
                                    // The track number is read from the OriginalIndex attribute.
                                    MediaData data = NewMediaDataObject(wmpMedia.sourceURL,
                                        wmpMedia.getItemInfo(StrTitle), wmpMedia.getItemInfo(StrArtist), wmpMedia.getItemInfo(StrAlbum),
                                        wmpMedia.getItemInfo(StrGenre), SaveAlbumPicture(wmpMedia), wmpMedia,
                                        wmpMedia.getItemInfo(StrOriginalIndex)
                                        );
                                    // Items are added to the view only while the source is active.
                                    // Otherwise the data stays cached, and the GUI worker lists it
                                    // later.
                                    if (m_sourceActive && data != null)
                                    {
                                        if (inWorkerThread)
                                        {
                                            // Progress code 20 is a message tag, not a percentage.
                                            // It tells worker_ProgressChanged to add this item to
                                            // the view on the UI thread.
                                            m_worker.ReportProgress(TwentyPercentProgress, data);

                                        }
                                        else
                                        {
                                            // we must add the file to MediaListView even while playing on the media player
                                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send,
                                                new ThreadStart(() =>
                                                    {
                                                        m_cf.AddItemToView(data);
                                                    }));

                                        }
                                    }
                                }
                                else
                                {
                                    m_mediaCollection.remove(wmpMedia, false);
                                    m_mediaDataObjects[eventArgs.FileName] = null;
                                }
                            }                            
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// This builds the row object and also caches it by file, replacing any raw player media
        /// stored under that key.
        /// </summary>
        private MediaData NewMediaDataObject(string file, string title, string artist, string album,
            string genre, string imagefile, object data, string track)
        {
            MediaData mediaData = new MediaData();
            try
            {
                mediaData.Owner = this;
                mediaData.FileType = MediaType.Audio;
                mediaData.File = file;
                mediaData.Title = title;
                mediaData.Artist = artist;
                mediaData.Album = album;
                mediaData.Genre = genre;
                mediaData.ImageFile = imagefile;
                mediaData.Data = data;
                int number;
                // A track value that is missing or not numeric becomes 0. It is parsed with the
                // current culture.
                if (Int32.TryParse(track, NumberStyles.Integer, CultureInfo.CurrentCulture, out number))
                {
                    mediaData.Track = number;
                }
                else
                {
                    mediaData.Track = TrackZero;
                }

                m_mediaDataObjects[file] = mediaData;
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
            return mediaData;
        }

        private void startBackgroundWorker()
        {
            try
            {
                // The Music library is loaded and kept, because the startup worker scans the same
                // folders again later.
                m_shellLibraries = ShellLibrary.Load(KnownFolders.MusicLibrary, true);

                foreach (ShellFileSystemFolder mediaShell in m_shellLibraries)
                {
                    if (Directory.Exists(mediaShell.Path))
                    {
                        // monitor folder content changes
                        FileSystemWatcher fileWatcher = new FileSystemWatcher(mediaShell.Path, StrMp3);
                        fileWatcher.IncludeSubdirectories = true;
                        // Name, attribute and last-write changes are reported, so created and
                        // renamed files pass too, as does the touch in RenameAudioPlaylist.
                        fileWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.Attributes | NotifyFilters.LastWrite;
                        fileWatcher.Created += new FileSystemEventHandler(watcher_FileChanged);
                        fileWatcher.Renamed += new RenamedEventHandler(watcher_FileChanged);
                        fileWatcher.Changed += new FileSystemEventHandler(watcher_FileChanged);
                        // The watchers are kept until Dispose. Their events are raised on
                        // thread-pool threads, not on the UI thread.
                        fileWatcher.EnableRaisingEvents = true;
                        m_fileWatchers.Add(fileWatcher);
                    }
                }

                // background worker loads playlists and library files during start-up
                m_worker = new BackgroundWorker();
                m_worker.WorkerReportsProgress = true;
                // The startup worker cannot be cancelled. It always runs to the end.
                m_worker.WorkerSupportsCancellation = false;
                m_worker.DoWork += new DoWorkEventHandler(worker_DoWork);
                m_worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
                m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_Completed);
                m_worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// Method JalneVan_UI.worker_DoWork
        /// </summary>
        /// <param name="sender">Takes object variable as input</param>
        /// <param name="e">DOworkEventArgs variable used to hold the values when the metod is called</param>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                //  Enumerate playlists in collection that are audio lists
                QueryMediaPlayerForAudioLists(); 
                // The playlist pass runs before the file pass. That way the playlist list fills
                // first, and the file scan reuses the query fields after it.
                while (LoadNextAudioPlaylist())
                {
                    // Playlists named like the localized heading tooltip, or named "All Music",
                    // are left out of the sidebar.
                    if (CurrentAudioPlaylistName != m_objCultureInformation.RetrieveCultureInfo(StrHeadingToolTip)
                        && CurrentAudioPlaylistName != StrAllMusic)
                    {
                        PlaylistData data = new PlaylistData();
                        data.Name = CurrentAudioPlaylistName;
                        data.Data = CurrentAudioPlaylistObject;
                        // Code 10 tells the progress handler to add a playlist entry.
                        if (m_worker != null) { m_worker.ReportProgress(TenPercentProgress, data); }
                    }
                }

                // This only resets the file query to all audio. The files it selects are not
                // listed from this worker.
                QueryMediaPlayerForAudioFiles();

                // scan all directories in the music library and add the files
                try
                {
                    // A failure in one library folder ends the scan of the remaining folders, but
                    // it still lets the worker complete normally.
                    foreach (ShellFileSystemFolder mediaShell in m_shellLibraries)
                    {
                        ScanMusicDirectory(mediaShell.Path);
                    }
                }
                catch (Exception ex)
                {
                    CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// Method JalneVan_UI.worker_ProgressChanged
        /// </summary>
        /// <param name="sender">Takes object variable as input</param>
        /// <param name="e">ProgressChangedEventArgs variable used to hold the values when the metod is called</param>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // The progress values are message tags: 10 means a PlaylistData, 20 means a
                // MediaData.
                if (e.ProgressPercentage == TenPercentProgress)
                {
                    listboxPlaylist.Items.Add(e.UserState as PlaylistData);
                }
                else if (e.ProgressPercentage == TwentyPercentProgress && m_sourceActive)
                {
                    m_cf.AddItemToView(e.UserState as MediaData);
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// Method JalneVan_UI.worker_Completed
        /// </summary>
        /// <param name="sender">Takes object variable as input</param>
        /// <param name="e">RunWorkerCompletedEventArgs variable used to hold the values when the metod is called</param>
        private void worker_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Raising SourceWorking with m_complete resets the busy cursor once startup
                // loading ends.
                if (SourceWorking != null)
                {
                    SourceWorking(this, m_complete);
                }
                // The source is active by default: the library is listed once the scan ends.
                SetSourceActive(true);
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// ScanMusicDirectory method which scans the music directory
        /// </summary>
        /// <param name="musicDir">takes stromg file variable which has the path</param>
        private void ScanMusicDirectory(string musicDir)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(musicDir);
                IWMPPlaylist playlist;
                MediaAddedEventArgs eventArgs;
                //Scan the storage directory for all the MP3 files
                foreach (FileInfo fileInfo in di.GetFiles(StrMp3))
                {
                    //Make sure the mp3 file is not yet in the media collection
                    playlist = m_mediaCollection.getByAttribute(StrSourceUrl, fileInfo.FullName);
                    if( playlist != null && playlist.count == ZeroPercentProgress)
                    {
                        eventArgs = new MediaAddedEventArgs();
                        eventArgs.FileName = fileInfo.FullName;
                        // The second argument marks the call as running on the startup worker, so
                        // items are sent through ReportProgress instead of the dispatcher.
                        AddMedia(eventArgs, true);
                    }
                }

                //Scan each subdirectory
                foreach (DirectoryInfo subdi in di.GetDirectories())
                {
                    ScanMusicDirectory(subdi.FullName);
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// Method JalneVan_UI.watcher_FileChanged adds created, renamed or changed files to the media collection
        /// </summary>
        /// <param name="sender">Takes FileSystemWatcher variable as input</param>
        /// <param name="e">FileSystemEventArgs variable used to hold the actions peformed when the metod is called</param>
        private void watcher_FileChanged(object sender, FileSystemEventArgs e)
        {
            try
            {
                if (e.ChangeType == WatcherChangeTypes.Deleted)
                {
                    return;
                }

                // This table is shared by every watcher thread. It is locked while an event records
                // its path and handles the first key, which is then the path just recorded.
                lock (m_watcherFiles)
                {
                    m_watcherFiles[e.FullPath] = DateTime.Now;

                    if (m_watcherFiles.Count > 0)
                    {
                        ArrayList keys = new ArrayList(m_watcherFiles.Keys);
                        string key = keys[0] as string;

                        if (key != null)
                        {
                            FileInfo fileInfo = new FileInfo(key);
                            if (fileInfo != null)
                            {
                                MediaAddedEventArgs mediaAdded = new MediaAddedEventArgs();
                                mediaAdded.FileName = key;
                                // The watcher adds media from a background thread. AddMedia then
                                // posts the item to the UI through the dispatcher.
                                AddMedia(mediaAdded, false);
                            }

                            m_watcherFiles[key] = null;
                            // The entry is removed once it has been handled, so the table only
                            // holds paths that are still waiting.
                            m_watcherFiles.Remove(key);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// Method JalneVan_UI.setupBackgroundWorkerGUI
        /// </summary>
        private void setupBackgroundWorkerGUI()
        {
            try
            {
                // backgroundWorker updates the ui after initial load
                m_workerGUI = new BackgroundWorker();
                m_workerGUI.WorkerReportsProgress = true;
                // Cancellation is supported because switching playlists cancels a running query
                // and starts it again.
                m_workerGUI.WorkerSupportsCancellation = true;
                m_workerGUI.DoWork += new DoWorkEventHandler(workerGUI_DoWork);
                m_workerGUI.ProgressChanged += new ProgressChangedEventHandler(workerGUI_ProgressChanged);
                m_workerGUI.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workerGUI_Completed);
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// Method JalneVan_UI.startBackgroundWorkerGUI
        /// </summary>
        private void startBackgroundWorkerGUI()
        {
            try
            {
                // The busy cursor is shown until workerGUI_Completed raises the completion event.
                if (SourceWorking != null)
                {
                    SourceWorking(this, m_busy);
                }

                // pass in the selected playlist for querying media songs in this playlist
                PlaylistData playlistData = (PlaylistData)listboxPlaylist.SelectedItem;

                if (playlistData != null)
                {
                    m_cf.CurrentViewIsPlaylist = true;
                }
                else
                {
                    m_cf.CurrentViewIsPlaylist = false;
                }

                // RunWorkerAsync throws if the worker is still busy. SetSourceActive therefore
                // only calls this when the worker is idle.
                m_workerGUI.RunWorkerAsync(playlistData);
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// Method JalneVan_UI.workerGUI_DoWork
        /// </summary>
        /// <param name="sender">Takes BackworkerEvent variable as input</param>
        /// <param name="e">DoWorkEventArgs variable used to hold the action performed when the metod is called</param>
        private void workerGUI_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // We can switch the logic here according to the playlist...
                PlaylistData playlist = (PlaylistData)e.Argument;
                if(playlist != null)
                {
                    QueryMediaPlayerForAudioFiles(playlist.Data);
                }
                else
                {
                    QueryMediaPlayerForAudioFiles();
                }
                // The loop stops when the source is deactivated, when the list is exhausted, or
                // once cancellation has been seen.
                while (m_sourceActive && LoadNextAudioFile() && !e.Cancel)
                {
                    // get media data object ... 
                    MediaData mediaData = null;
                    if (string.Empty != CurrentAudioFileSource)
                    {
                        // A cached MediaData is reused. A cached raw player media object fails the
                        // cast and is rebuilt.
                        mediaData = m_mediaDataObjects[CurrentAudioFileSource] as MediaData;
                    }
                    if (mediaData == null)
                    {
                        mediaData = NewMediaDataObject(CurrentAudioFileSource,
                            GetCurrentAudioFileInfo(StrTitle),
                            GetCurrentAudioFileInfo(StrArtist),
                            GetCurrentAudioFileInfo(StrAlbum),
                            GetCurrentAudioFileInfo(StrGenre),
                            CurrentAudioFileImage, CurrentAudioFileObject, GetCurrentAudioFileInfo(StrOriginalIndex)
                        );
                    }
                    if (m_workerGUI != null)
                    {
                        if (m_workerGUI.CancellationPending)
                        {
                            // Setting e.Cancel makes RunWorkerCompleted report Cancelled, so no
                            // playlist is launched from a partial list.
                            e.Cancel = true;
                        }
                        else
                        {
                            // Progress code 0 carries one item for the view.
                            m_workerGUI.ReportProgress(ZeroPercentProgress, mediaData);
                        }
                    }
                }
                if (m_workerGUI != null)
                {
                    if (m_sourceActive && !e.Cancel)
                    {
                        // Code 100 marks a full pass. The progress handler ignores it.
                        m_workerGUI.ReportProgress(HundredPercentProgress);
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// Method JalneVan_UI.workerGUI_ProgressChanged
        /// </summary>
        /// <param name="sender">Takes object variable as input</param>
        /// <param name="e">ProgressChangedEventArgs variable used to hold the progress changed values when the metod is called</param>
        private void workerGUI_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // Items of a run that a new selection replaces are dropped, since the view was
                // cleared.
                if (m_sourceActive && e.ProgressPercentage == ZeroPercentProgress && !m_restartWorkerGUI)
                {
                    m_cf.AddItemToView(e.UserState as MediaData);
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// Method JalneVan_UI.workerGUI_Completed
        /// </summary>
        /// <param name="sender">Takes BackworkerEvent variable as input</param>
        /// <param name="e">RunWorkerCompletedEventArgs variable used to hold the work completed action</param>
        private void workerGUI_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (SourceWorking != null)
                {
                    SourceWorking(this, m_complete);
                }
                // A run superseded by a new selection is restarted with the current selection, even
                // when it ended before seeing the cancel. A run that Uninitialize cancelled stays
                // stopped. The busy event was already raised above, so the cursor briefly resets
                // before the restart sets it again.
                if (m_restartWorkerGUI)
                {
                    m_restartWorkerGUI = false;
                    startBackgroundWorkerGUI();
                }
                else if (e.Error != null)
                {
                    CLog.writeException(e.Error.Message, StrWorkerGUICompleted, e.Error);
                }
                else if (m_launchPlaylist && !e.Cancelled)
                {
                    m_launchPlaylist = false;
                    m_cf.LaunchItem(0);
                }
                // Indexes are refreshed after every completion, including cancelled runs.
                m_cf.UpdateIndexes();
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// Method JalneVan_UI.QueryMediaPlayerForAudioFiles
        /// </summary>
        public void QueryMediaPlayerForAudioFiles()
        {
            QueryMediaPlayerForAudioFiles(null); // query all files...
        }
        /// <summary>
        /// Method JalneVan_UI.QueryMediaPlayerForAudioFiles
        /// </summary>
        /// <param name="windowsMediaPlayerPlaylist">Takes object variable as windows media player playlist</param>
        public void QueryMediaPlayerForAudioFiles(object windowsMediaPlayerPlaylist)
        {
            try
            {
                // m_GettingAudioFiles marks that a query is being set up. It is reset once the
                // query fields have been written.
                m_GettingAudioFiles = true;
                if (windowsMediaPlayerPlaylist == null)
                {
                    // On the first call, the all-audio list is built from the collection already
                    // held. On later calls the collection is fetched from the player again and the
                    // list is re-queried, so new additions are included.
                    if (m_AllFilesPlaylist == null)
                    {
                        if (m_mediaplayerclass != null &&
                            m_mediaCollection != null)
                        {
                            m_AllFilesPlaylist
                                = m_mediaCollection.getByAttribute(StrMediaType, StrAudio);
                        }
                    }
                    else
                    {
                        m_mediaCollection = m_mediaplayerclass.mediaCollection as WMPLib.IWMPMediaCollection2;
                        if (m_mediaCollection != null)
                        {
                            m_AllFilesPlaylist
                                = m_mediaCollection.getByAttribute(StrMediaType, StrAudio);
                        }
                    }
                    m_queryFiles = m_AllFilesPlaylist;
                }
                else
                {
                    // The playlist argument must be an IWMPPlaylist. Any other type throws here,
                    // and the exception is logged.
                    m_queryFiles = (IWMPPlaylist)windowsMediaPlayerPlaylist;
                }
                // Resetting the cursor makes LoadNextAudioFile start from the first item.
                m_queryFilesIndex = 0;
                m_queryCurrentFile = null;
                m_GettingAudioFiles = false;
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// Method JalneVan_UI.LoadNextAudioFile
        /// </summary>
        /// <returns>returns bool variable</returns>
        public bool LoadNextAudioFile()
        {
            bool lRet = false;
            try
            {
                // Once the library panel is closed, the query ends at once, so the worker loops
                // exit.
                if (!JalneVan_Impl.IsClosed)
                {
                    if (m_queryFiles == null ||
                        m_queryFilesIndex >= m_queryFiles.count)
                    {
                        m_queryCurrentFile = null;
                        lRet = false;
                    }
                    else
                    {
                        // This skips entries whose file no longer exists on disk. The index moves
                        // past each entry it reads, including the one returned.
                        while ((
                            m_queryCurrentFile = m_queryFiles[m_queryFilesIndex++]
                            ) != null &&
                            !File.Exists(CurrentAudioFileSource))
                        {
                        };
                        if (m_queryCurrentFile == null)
                        {
                            lRet = false;                             
                        }
                        else
                        {
                            lRet = true;
                        }
                    }
                }
                else
                {
                    lRet = false; // we return false if music player library is close
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
            return lRet;
        }

        /// <summary>
        /// Method JalneVan_UI.QueryMediaPlayerForAudioLists
        /// </summary>
        public void QueryMediaPlayerForAudioLists()
        {
            QueryMediaPlayerForAudioLists(null);
        }

        /// <summary>
        /// Method JalneVan_UI.QueryMediaPlayerForAudioLists
        /// </summary>
        /// <param name="name">Takes string variable as input</param>
        public void QueryMediaPlayerForAudioLists(string name)
        {
            try
            {
                // Clearing the cache here means the null check below always passes, so the
                // playlist list is rebuilt from the player on every call.
                m_AllPlaylists = null; // force refresh of play lists
                m_GettingAudioFiles = true;
                // A name that is not null never passes this check (a length is never negative). In
                // that case the previous m_queryPlaylists is kept, and only the index resets.
                if (name == null || name.Length < 0)
                {
                    if (m_AllPlaylists == null &&
                        m_mediaplayerclass != null &&
                        m_mediaplayerclass.playlistCollection != null)
                    {
                        m_AllPlaylists = m_mediaplayerclass.playlistCollection.getAll();
                    }
                    m_queryPlaylists = m_AllPlaylists;
                }
                m_queryPlaylistIndex = 0;
                m_queryCurrentPlaylist = null;
                m_GettingAudioFiles = false;
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// Method JalneVan_UI.LoadNextAudioPlaylist
        /// </summary>
        /// <returns>returns bool variable</returns>
        public bool LoadNextAudioPlaylist()
        {
            bool lRet = false;
            try
            {
                if (!JalneVan_Impl.IsClosed)
                {
                    if (m_queryPlaylists == null ||
                        m_queryPlaylistIndex >= m_queryPlaylists.count)
                    {
                        m_queryCurrentPlaylist = null;
                        lRet = false;
                    }
                    else
                    {
                        // At this point we want to loop till the playlist contains an audio
                        // item...
                        bool bFound = false;
                        // Playlists are skipped until one holds at least one item whose MediaType
                        // contains "AUDIO", compared without regard to case. Empty playlists are
                        // always skipped.
                        while (!bFound && m_queryPlaylistIndex < m_queryPlaylists.count)
                        {
                            m_queryCurrentPlaylist = m_queryPlaylists.Item(m_queryPlaylistIndex++);
                            for (int idx = 0; !bFound && idx < m_queryCurrentPlaylist.count; idx++)
                            {
                                if (m_queryCurrentPlaylist[idx].getItemInfo(StrMediaType).ToUpper(CultureInfo.InvariantCulture).Contains(StrAudio.ToUpper(CultureInfo.InvariantCulture)))
                                {
                                    bFound = true;
                                    lRet = true;
                                }
                            }

                        };

                        if (!bFound)
                        {
                            m_queryCurrentPlaylist = null;
                        }
                    }
                }
                else
                {
                    lRet = false; // return false if music player library is close
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
            return lRet;
        }
        /// <summary>
        /// JalneVan_UI.CurrentAudioPlaylistObject
        /// </summary>
        public object CurrentAudioPlaylistObject
        {
            get { return m_queryCurrentPlaylist; }
        }
        /// <summary>
        /// JalneVan_UI.CurrentAudioPlaylistName property
        /// </summary>
        public string CurrentAudioPlaylistName
        {
            get
            {
                string strRet = null;
                if (m_queryCurrentPlaylist != null)
                {
                    strRet = m_queryCurrentPlaylist.name;
                }
                return strRet;
            }
        }

        /// <summary>
        /// Method that will return an array of sourceURL values
        /// for those audio files that exist within the specified
        /// playlist
        /// </summary>
        /// <param name="playlistName"></param>
        /// <returns></returns>
        public string[] GetAudioPlaylistSourceUrls(string playlistName)
        {
            // Playlists are found in the collection by title with media type "Playlist". If
            // nothing matches or the collection is missing, this line throws outside the try
            // block.
            IWMPPlaylist playlist
                = m_mediaCollection.getByAttributeAndMediaType(StrTitle, playlistName, StrPlaylist);

            string[] sourceUrls = new string[playlist.count];

            try
            {
                // Each item's sourceURL is collected in list order. On a failure partway through,
                // the remaining slots stay null.
                for (int idx = 0; idx < playlist.count; idx++)
                {
                    sourceUrls[idx] = playlist[idx].sourceURL;
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
            return sourceUrls;
        }

        /// <summary>
        /// This method will operate per the MediaPlayer specification
        /// in changing playlist "title" to "newName"
        /// </summary>
        /// <param name="playlist"></param>
        /// <param name="newName"></param>
        /// <returns></returns>
        public string RenameAudioPlaylist(IWMPPlaylist playlist, string newName)
        {
            // source urls found by the original name
            string[] sourceUrls = GetAudioPlaylistSourceUrls(playlist.name);

            playlist.name = newName;

            // touch each source file so the new playlist title gets written
            try
            {
                TextWriter tw;
                // Each member file gets an empty line appended. This changes its last-write time,
                // which the library watchers pick up and re-add through AddMedia. A null slot or a
                // missing file stops the loop, and the error is logged.
                foreach (string sourceUrl in sourceUrls)
                {
                    tw = new StreamWriter(sourceUrl, true); // true == "append"
                    tw.WriteLine(EmptyString);
                    tw.Close();
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
            // The name is read back from the player, so the caller shows whatever name the player
            // actually kept.
            return playlist.name;
        }
        /// <summary>
        /// JalneVan_UI.CurrentAudioFileObject property
        /// </summary>
        public object CurrentAudioFileObject
        {
            get { return m_queryCurrentFile; }
        }
        /// <summary>
        /// JalneVan_UI.CurrentAudioFileSource property
        /// </summary>
        public string CurrentAudioFileSource
        {
            get
            {
                string lRet = null;
                if (m_queryCurrentFile != null)
                {
                    lRet = m_queryCurrentFile.sourceURL;
                }
                return lRet;
            }
        }
        /// <summary>
        /// JalneVan_UI.GetCurrentAudioFileInfo method
        /// </summary>
        /// <param name="attribute">Takes string variable as input</param>
        /// <returns>returns string variable</returns>
        public string GetCurrentAudioFileInfo(string attribute)
        {
            string lRet = null;
            if (m_queryCurrentFile != null)
            {
                lRet = m_queryCurrentFile.getItemInfo(attribute);
            }
            return lRet;
        }
        /// <summary>
        /// JalneVan_UI.CurrentAudioFileImage property
        /// </summary>
        public string CurrentAudioFileImage
        {
            get
            {
                string lRet = null;
                if (m_queryCurrentFile != null)
                {
                    // Reading this property can copy album art to disk, so reading it is not free
                    // of side effects.
                    lRet = SaveAlbumPicture(m_queryCurrentFile);
                }
                return lRet;
            }
        }
        /// <summary>
        /// JalneVan_UI.checkMediaPlayerAccess method
        /// </summary>
        private bool checkMediaPlayerAccess()
        {
            try
            {
                // Access is requested from the player only until it is granted. After a grant the
                // cached true is returned. A refusal or an exception leaves the value false, so
                // the next call asks again.
                if (!m_fullMediaPlayerAccess)
                {
                    //
                    //  have user authenticate us access to Windows Media Player database
                    //
                    IWMPSettings2 settings = m_mediaplayerclass.settings as IWMPSettings2;
                    if (settings != null)
                    {
                        try
                        {
                            m_fullMediaPlayerAccess = settings.requestMediaAccessRights(StrFullAccess);
                        }
                        catch
                        {
                            m_fullMediaPlayerAccess = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
            return m_fullMediaPlayerAccess;
        }

        private string SaveAlbumPicture(IWMPMedia media)
        {
            string lRet = null;
            try
            {
                // The cache fields are shared by the workers and the watcher threads, so one thread
                // at a time reads and sets them.
                lock (m_albumPictureLock)
                {
                    // Art is keyed by release year plus album title. Consecutive tracks from the
                    // same album reuse the last image without searching again. For example, "2004"
                    // and "Blue" give "2004Blue".
                    string id = media.getItemInfo(StrReleaseDateYear);
                    string hash = id + media.getItemInfo(StrAlbum);
                    if (m_currentAlbumHash == hash)
                    {
                        lRet = m_currentAlbumImage;
                    }
                    else
                    {
                        m_currentAlbumHash = hash;
                        m_currentAlbumImage = null;
                        FileInfo pictureFile = FindPicture((IWMPMedia3)media);

                        if (pictureFile != null)
                        {
                            string newFileName = m_currentAlbumHash + pictureFile.Extension;
                            // Characters that are not allowed in file names become underscores. For
                            // example, "2004A/B" with ".jpg" becomes "2004A_B.jpg".
                            char[] invalidFileChars = { ':', '\\', '/', '*', '?', '\"', '<', '>', '|' };
                            foreach (char c in invalidFileChars)
                            {
                                newFileName = newFileName.Replace(c, '_');
                            }
                            // Art copies are kept under the roaming application data folder, below
                            // Evritra\SimpleTap\JalneVan.
                            string strFileDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + StrJalneVanPath;
                            if (!Directory.Exists(strFileDir))
                            {
                                Directory.CreateDirectory(strFileDir);
                            }
                            string newFileFullName = Path.Combine(strFileDir, newFileName);
                            // An existing copy is kept and never overwritten. Two albums that map
                            // to the same name share one image.
                            if (!File.Exists(newFileFullName))
                            {
                                File.Copy(pictureFile.FullName, newFileFullName);
                            }
                            m_currentAlbumImage = newFileFullName;
                            lRet = m_currentAlbumImage;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
            return lRet;
        }
        /// <summary>
        /// Method JalneVan_UI.FindPicture
        /// </summary>
        /// <param name="media">Takes IWMPMedia3 variable as media</param>
        /// <returns>returns FileInfo variable</returns>
        private FileInfo FindPicture(IWMPMedia3 media)
        {
            FileInfo result = null;
            try
            {
                IWMPMetadataPicture metadataPicture = null;
                // Only the first embedded WM/Picture is used. The lookup passes a null language.
                if (media.getAttributeCountByType(StrWMPicture, null) > 0)
                {
                    metadataPicture = media.getItemInfoByType(StrWMPicture, null, 0) as IWMPMetadataPicture;
                }
                if (metadataPicture != null)
                {
                    // The picture URL is split at "localhost/", and the text after it is treated
                    // as a file name to look for in the internet cache. A URL without that marker
                    // gives no picture.
                    string[] parts = metadataPicture.URL.Split(new string[] { StrLocalHost }, StringSplitOptions.None);
                    if (parts.Length < LengthTwo)
                    {
                        result = null;
                    }
                    else
                    {
                        int pos = parts[1].LastIndexOf('.');
                        if (pos == MinusOne)
                        {
                            result = null;
                        }
                        else
                        {
                            // A star is inserted before the extension so that cached variants also
                            // match. For example, "cover.jpg" becomes the pattern "cover*.jpg".
                            result = FindPictureURL(parts[1].Insert(pos, Star),
                                Environment.GetFolderPath(Environment.SpecialFolder.InternetCache));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
            return result;
        }
        /// <summary>
        /// Method JalneVan_UI.FindPictureURL
        /// </summary>
        /// <param name="image">Takes string variable as input</param>
        /// <param name="startDir">Takes string variable as input</param>
        /// <returns>returns FileInfo variable</returns>
        private FileInfo FindPictureURL(string image, string startDir)
        {
            FileInfo retVal = null;
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(startDir);
                // The current folder is searched before its subfolders. The first match wins,
                // depth first.
                FileInfo[] files = dirInfo.GetFiles(image);
                foreach (FileInfo file in files)
                {
                    retVal = file;
                    break;
                }
                // A match in a subfolder replaces a match in the current folder. Folders that
                // cannot be read are logged and end that branch of the search.
                foreach (DirectoryInfo di in dirInfo.GetDirectories())
                {
                    FileInfo fi = FindPictureURL(image, di.FullName);
                    if (fi != null)
                    {
                        retVal = fi;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
            return retVal;
        }
        #region SourceActive Event - Called when this source has been selected
        /// <summary>
        /// Method JalneVan_UI.sendSourceActiveRequest which sends the handle to the invoker
        /// </summary>
        private void sendSourceActiveRequest()
        {
            try
            {
                // Only one SourceActive request can be outstanding at a time. SetSourceActive
                // clears the flag when it handles the request.
                if (!m_sourceActiveRequest)
                {
                    if (SourceActive != null)
                    {
                        m_sourceActiveRequest = true;
                        SourceActive(this, null);
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Method JalneVan_UI.listboxPlaylist_SelectionChanged
        /// </summary>
        /// <param name="sender">Takes BackworkerEvent variable as input</param>
        /// <param name="e">SelectionChangedEventArgs variable is instantiated</param>
        private void listboxPlaylist_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Setting SelectedIndex to -1 from code also raises this event, and such events
                // are ignored here.
                if (listboxPlaylist.SelectedIndex != MinusOne)
                {
                    m_cf.ClearSearch();

                    ((Label)allmusicButton.Content).Foreground = MediaColors.DefaultSelection;
                    ((Label)allmusicButton.Content).FontWeight = FontWeights.Normal;

                    sendSourceActiveRequest();
                    SetMusicPlayerVisibility();
                    m_objJalneVanViewModel.SetMediaPlayerVisibility();
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// Method JalneVan_UI.listboxPlaylist_MouseDoubleClick
        /// </summary>
        /// <param name="sender">Takes object variable as input</param>
        private void listboxPlaylist_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ListBoxItem myListBoxItem = ItemsControl.ContainerFromElement(listboxPlaylist, e.OriginalSource as DependencyObject) as ListBoxItem;
                if (myListBoxItem != null)
                {
                    m_cf.ClearSearch();
                    //Visibility = mediaplayer, coverlistview
                    if (!MusicPlayerControl.IsVisible && contentstack.IsVisible)
                    {
                        MusicPlayerControl.Visibility = Visibility.Visible;
                        contentstack.Visibility = Visibility.Hidden;
                        coverstack.Visibility = Visibility.Visible;
                    }
                    ((Label)allmusicButton.Content).Foreground = MediaColors.DefaultSelection;
                    ((Label)allmusicButton.Content).FontWeight = FontWeights.Normal;

                    if (sender is ListBox && (sender as ListBox).SelectedItem != null)
                    {
                        // This flag is consumed by workerGUI_Completed, which then launches the
                        // first item of the playlist.
                        m_launchPlaylist = true;
                        sendSourceActiveRequest();
                    }
                    SetMusicPlayerVisibility();
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// Method JalneVan_UI.allmusicButton_Click
        /// </summary>
        /// <param name="sender">Takes object as its input</param>
        /// <param name="e">RoutedEventsArgs variable is Instantiated</param>
        private void allmusicButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                m_cf.ClearSearch();
                ((Label)allmusicButton.Content).FontWeight = FontWeights.Normal;
                
                // Clearing the selection makes the next GUI worker run query all audio instead of
                // a playlist.
                listboxPlaylist.SelectedIndex = MinusOne;
                
                sendSourceActiveRequest();
                SetMusicPlayerVisibility();
                m_objJalneVanViewModel.SetMediaPlayerVisibility();
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// The initial content is swapped for the player only once, while it is still showing. The
        /// divider named one is made visible on every call.
        /// </summary>
        private void SetMusicPlayerVisibility()
        {
            try
            {
                //Visibility = mediaplayer, coverlistview
                if (!MusicPlayerControl.IsVisible && contentstack.IsVisible)
                {
                    MusicPlayerControl.Visibility = Visibility.Visible;
                    contentstack.Visibility = Visibility.Hidden;
                    coverstack.Visibility = Visibility.Visible;
                    two.Visibility = Visibility.Collapsed;
                    three.Visibility = Visibility.Collapsed;
                }

                one.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// Method JalneVan_UI.searchBox_KeyUp
        /// </summary>
        /// <param name="sender">Takes object as its input</param>
        /// <param name="e">KeyEventsEventArgs variable is instantiated</param>
        private void searchBox_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    e.Handled = true;
                    // An empty search clears the filter. Any other text, including the
                    // placeholder, is applied as the search.
                    if (searchBox.Text == null || searchBox.Text.Length == 0)
                    {
                        m_cf.ClearSearch();
                    }
                    else
                    {
                        m_cf.SetSearch(searchBox.Text);
                        // The selection label and play button are looked up by name in the player
                        // template. If they are missing, the casts fail and the rest of this
                        // handler is skipped.
                        TextBlock tb = (TextBlock)MusicPlayerControl.FindName(StrlabelSelectedTextblk);
                        tb.Text = EmptyString;
                        Button btn = (Button)MusicPlayerControl.FindName(StrPlayButton);
                        btn.IsEnabled = false;
                        SetMusicPlayerVisibility();
                        m_objJalneVanViewModel.SetMediaPlayerVisibility();
                    }
                    // A search made while the source is inactive switches the view to all music
                    // and activates the source.
                    if (!m_sourceActive)
                    {
                        ((Label)allmusicButton.Content).FontWeight = FontWeights.Normal;
                        listboxPlaylist.SelectedIndex = MinusOne;
                        sendSourceActiveRequest();
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// Method JalneVan_UI.Expander_MouseEnter
        /// </summary>
        /// <param name="sender">Takes object as its input</param>
        /// <param name="e">MouseEventsEventArgs variable is instantiated</param>
        private void Expander_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Hand;
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// Method JalneVan_UI.Expander_MouseLeave
        /// </summary>
        /// <param name="sender">Takes object as its input</param>
        /// <param name="e">MouseEventsEventArgs variable is instantiated</param>
        private void Expander_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// JalneVan_UI.PlayListTimerTick Event
        /// </summary>
        /// <param name="sender">Takes object as its input</param>
        /// <param name="e">EventArgs variable is instantiated</param>
        private void PlaylistTimerTick(object sender, EventArgs e)
        {
            try
            {
                // The timer is stopped first so that it fires only once per Start.
                m_newPlaylistTimer.Stop();
                if (listboxPlaylist.SelectedIndex != MinusOne)
                {
                    ListBoxItem item = listboxPlaylist.ItemContainerGenerator.ContainerFromIndex(listboxPlaylist.SelectedIndex) as ListBoxItem;
                    if (item != null)
                    {
                        // Edit mode uses the StackPanel from the item template, whose first child
                        // is the name TextBlock.
                        box_startEditMode(FindVisualChild<StackPanel>(item));
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// Method JalneVan_UI.listboxPlaylist_DragEnter
        /// </summary>
        /// <param name="sender">Takes object variable as input</param>
        /// <param name="e">DragEventArgs variable is instantiated</param>
        private void listboxPlaylist_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                SetMusicPlayerVisibility();
                m_objJalneVanViewModel.SetMediaPlayerVisibility();
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// Method JalneVan_UI.listboxPlaylist_Drop
        /// </summary>
        /// <param name="sender">Takes object variable as input</param>
        /// <param name="e">DragEventArgs variable is instantiated</param>
        private void listboxPlaylist_Drop(object sender, DragEventArgs e)
        {
            try
            {
                SetMusicPlayerVisibility();
                m_objJalneVanViewModel.SetMediaPlayerVisibility();
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// Method JalneVan_UI.libraryButton_Click
        /// </summary>
        /// <param name="sender">Takes object as input</param>
        /// <param name="e">RoutedEventArgs variable is instantiated</param>
        private void libraryButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The library manager dialog is modal. Once it closes, the source is reactivated
                // so the view picks up any folder changes.
                ShellLibrary.ShowManageLibraryUI(KnownFolders.MusicLibrary, IntPtr.Zero, 
                    m_objCultureInformation.RetrieveCultureInfo(StrWindowTitle),
                    m_objCultureInformation.RetrieveCultureInfo(StrWindowMessage), false);
                this.SetSourceActive(true);
                SetMusicPlayerVisibility();
                m_objJalneVanViewModel.SetMediaPlayerVisibility();
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// This walks up the visual tree from the element itself until it reaches a ListBoxItem. It
        /// returns null at the root. obj must be a DependencyObject, or the cast throws before the
        /// try block.
        /// </summary>
        private static ListBoxItem FindOwningListBoxItem(object obj)
        {
            DependencyObject de = (DependencyObject)obj;
            ListBoxItem listBoxItem = de as ListBoxItem;

            try
            {
                while (de != null && listBoxItem == null)
                {
                    de = VisualTreeHelper.GetParent(de);
                    if (de != null)
                    {
                        listBoxItem = de as ListBoxItem;
                    }
                    else
                    {
                        listBoxItem = null;
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
            return listBoxItem;
        }
        /// <summary>
        /// This is the same upward walk, stopping at the nearest StackPanel. A StackPanel passed in
        /// is returned as it is.
        /// </summary>
        private static StackPanel FindOwningStackPanel(object obj)
        {
            DependencyObject de = (DependencyObject)obj;
            StackPanel stackPanel = de as StackPanel;

            try
            {
                while (de != null && stackPanel == null)
                {
                    de = VisualTreeHelper.GetParent(de);
                    if (de != null)
                    {
                        stackPanel = de as StackPanel;
                    }
                    else
                    {
                        stackPanel = null;
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
            return stackPanel;
        }
        /// <summary>
        /// This is a depth-first search that returns the first descendant of the requested type. A
        /// node's own subtree is searched before its later siblings.
        /// </summary>
        public ChildItem FindVisualChild<ChildItem>(object value) where ChildItem :
        DependencyObject
        {
            DependencyObject d = (DependencyObject)value;
            ChildItem ret = default(ChildItem);
            try
            {
                for (int i = 0; d != null && (i < VisualTreeHelper.GetChildrenCount(d)); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(d, i);

                    if (child != null)
                    {
                        ret = child as ChildItem;
                    }

                    if (ret != null)
                        break;

                    ChildItem childItem = FindVisualChild<ChildItem>(child);
                    if (childItem != null)
                    {
                        ret = childItem;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
            return ret;
        }

        private void box_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    // Return ends the edit by calling the lost-focus handler directly, without
                    // waiting for the focus to move.
                    box_LostFocus(sender, null);
                }
                m_objJalneVanViewModel.SetMediaPlayerVisibility();
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        private void box_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox box = sender as TextBox;
                if (box != null)
                {
                    // The handler is detached before the TextBox is removed. This way the focus
                    // loss caused by removing it cannot end the edit a second time.
                    box.LostFocus -= new RoutedEventHandler(box_LostFocus);
                    box_endEditMode(FindOwningStackPanel(sender));
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        private bool box_startEditMode(StackPanel panel)
        {
            bool bRet = false;
            try
            {
                if (panel != null)
                {
                    // The panel layout is assumed to be the TextBlock at index 0, with the editing
                    // TextBox added at index 1.
                    TextBlock tb = panel.Children[0] as TextBlock;
                    if (tb != null)
                    {
                        TextBox editable = new TextBox();
                        editable.Text = tb.Text;
                        editable.Background = tb.Background;
                        editable.Foreground = tb.Foreground;
                        editable.LostFocus += new RoutedEventHandler(box_LostFocus);
                        editable.KeyUp += new KeyEventHandler(box_KeyUp);
                        tb.Visibility = Visibility.Collapsed;
                        panel.Children.Add(editable);
                        // The TextBox must take focus, because only its LostFocus ends the edit.
                        editable.Focus();
                        bRet = true;
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
            return bRet;
        }
        private bool box_endEditMode(StackPanel panel)
        {
            bool bRet = false;
            try
            {
                if (panel != null)
                {
                    TextBox editable = panel.Children[1] as TextBox;
                    ListBoxItem lbi = FindOwningListBoxItem(panel);
                    if (lbi != null && editable != null)
                    {
                        TextBlock tb = panel.Children[0] as TextBlock;
                        PlaylistData data = lbi.DataContext as PlaylistData;
                        if (tb != null && data != null)
                        {
                            string name = data.Name;
                            IWMPPlaylist playlist = data.Data as IWMPPlaylist;
                            // A playlist without a player object is new. It is created under the
                            // typed name, but only when library access has been granted. Without
                            // access, only the display name changes.
                            if (playlist == null)
                            {
                                name = editable.Text;
                                // user may not have authorized player library
                                // in which case this method will be limited
                                if (m_mediaplayerclass != null &&
                                    m_mediaplayerclass.playlistCollection != null)
                                {
                                    if (checkMediaPlayerAccess())
                                    {
                                        data.Data = m_mediaplayerclass.playlistCollection.newPlaylist(name);
                                    }
                                }
                            }
                            else
                            {
                                // Existing playlists are renamed through the player, and the name
                                // the player kept is what gets displayed.
                                name = RenameAudioPlaylist(playlist, editable.Text);
                            }
                            // The model and the TextBlock are updated together, so the list shows
                            // the name the player holds.
                            data.Name = tb.Text = name;
                            tb.Visibility = Visibility.Visible;
                            panel.Children.Remove(editable);
                            bRet = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
            return bRet;
        }

        private void listboxPlaylist_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // F2 starts renaming the selected playlist. Any other key only refreshes
                // visibility.
                if (e.Key == Key.F2 && listboxPlaylist.SelectedIndex != MinusOne)
                {
                    m_cf.ClearSearch();
                    ListBoxItem item = listboxPlaylist.ItemContainerGenerator.ContainerFromIndex(listboxPlaylist.SelectedIndex) as ListBoxItem;
                    if (item != null)
                    {
                        box_startEditMode(FindVisualChild<StackPanel>(item));
                        e.Handled = true;
                    }
                    
                }
                SetMusicPlayerVisibility();
                m_objJalneVanViewModel.SetMediaPlayerVisibility();
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        private void btnGo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (searchBox.Text == null || searchBox.Text.Length == 0)
                {
                    m_cf.ClearSearch();
                }
                else
                {
                    // Text equal to the localized placeholder, compared without regard to case, is
                    // treated as an empty search rather than searched for.
                    if (searchBox.Text.ToLower(CultureInfo.InvariantCulture) == m_objCultureInformation.RetrieveCultureInfo(RoundedLabel).ToLower(CultureInfo.InvariantCulture))
                    {
                        m_cf.SetSearch(EmptyString);
                    }
                    else
                    {
                        m_cf.SetSearch(searchBox.Text);
                        TextBlock tb = (TextBlock)MusicPlayerControl.FindName(StrlabelSelectedTextblk);
                        tb.Text = EmptyString;
                        Button btn = (Button)MusicPlayerControl.FindName(StrPlayButton);
                        btn.IsEnabled = false;
                    }
                    SetMusicPlayerVisibility();
                    m_objJalneVanViewModel.SetMediaPlayerVisibility();
                }
                // A search made while the source is inactive clears the playlist selection so that
                // all music is shown.
                if (!m_sourceActive)
                {
                    ((Label)allmusicButton.Content).FontWeight = FontWeights.Normal;
                    listboxPlaylist.SelectedIndex = MinusOne;
                    sendSourceActiveRequest();
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        private void MainWindow_SourceActive(object sender, EventArgs e)
        {
            try
            {
                // change view into the playlist item...
                SetSourceActive(true);
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        private void MainWindow_SourceWorking(object sender, SourceWorkingEventArgs e)
        {
            try
            {
                if (e.IsBusy)
                {
                    // AppStarting shows the busy cursor. Setting null restores the cursor that is
                    // inherited.
                    this.Cursor = Cursors.AppStarting;
                }
                else
                {
                    this.Cursor = null;
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// Method JalneVan_UI.window_MouseDown
        /// </summary>
        /// <param name="sender">Takes object as input</param>
        /// <param name="e">MouseButtonEventArgs variable is passes</param>
        private void window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Clicks inside the cover flow take focus and are marked handled, so they do not
                // bubble further.
                if (this.CoverListView.IsMouseInsideCoverFlow(e))
                {
                    this.CoverListView.SetFocusOnCoverFlow();
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// Method JalneVan_UI.maxButton_Click
        /// </summary>
        /// <param name="sender">Takes object as input</param>
        /// <param name="e">RoutedEventArgs variable is instantiated</param>
        private void maxButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // This creates a new CultureInformation instance instead of the field, but it
                // reads the same keys.
                CultureInformation cultureInformation = new CultureInformation();
                if (m_isMaximized)
                {
                    m_isMaximized = false;
                    m_isGalleryView = false;
                    maxButtonImage1.ToolTip = cultureInformation.RetrieveCultureInfo(StrUIMaxToolTip);
                    // reverse animation to restore back to the original size ...
                    sourceContentColumn.BeginAnimation(ColumnDefinition.WidthProperty, m_maximizeAnimation);
                    this.CoverListView.RestoreListView();

                    // The hover state is kept across the toggle. A hovered restore icon becomes a
                    // hovered max icon.
                    if (maxButtonImage1.Source == m_RestoreHover)
                    {
                        maxButtonImage1.Source = m_MaxHover;
                    }
                    else
                    {
                        maxButtonImage1.Source = m_MaxAct;
                    }

                    if (galleryButtonImage.Source == m_GalleryHover)
                    {
                        galleryButtonImage.Source = m_ListHover;
                    }
                    else
                    {
                        galleryButtonImage.Source = m_ListAct;
                    }
                    
                    MediaElement me = MusicPlayerControl.MediaElement;
                    // The player element returns to a 700 by 700 size.
                    me.Width = MediaElementWidth;
                    me.Height = MediaElementWidth;
                }
                else
                {
                    m_isMaximized = true;
                    if (m_maximizeAnimation == null)
                    {
                        // the animation to maximize from min
                        m_maximizeAnimation = new GridLengthAnimation();
                        m_maximizeAnimation.To = m_zeroGridLength;
                        m_maximizeAnimation.Duration = TimeSpan.FromMilliseconds(250);

                        m_maximizeAnimation.Completed += new EventHandler(MaximizeAnimationCompleted);
                    }

                    // The current width is captured each time the view is maximized (220 at first,
                    // from XAML), so a restore returns to it.
                    m_defaultGridLength = sourceContentColumn.Width;
                    m_maximizeAnimation.From = m_defaultGridLength;
                    sourceContentColumn.BeginAnimation(ColumnDefinition.WidthProperty, m_maximizeAnimation);

                    // Maximizing also switches to the gallery view.
                    m_isGalleryView = true;
                    this.CoverListView.MaximizeListView();

                    if (maxButtonImage1.Source == m_MaxHover)
                    {
                        maxButtonImage1.Source = m_RestoreHover;
                    }
                    else
                    {
                        maxButtonImage1.Source = m_RestoreAct;
                    }

                    if (galleryButtonImage.Source == m_ListHover)
                    {
                        galleryButtonImage.Source = m_GalleryHover;
                    }
                    else
                    {
                        galleryButtonImage.Source = m_GalleryAct;
                    }

                    maxButtonImage1.ToolTip = cultureInformation.RetrieveCultureInfo(StrMinimizeView);
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        private void MaximizeAnimationCompleted(object sender, EventArgs e)
        {
            try
            {
                // The animation hold is cleared and the final width is set as a local value.
                // Otherwise the animation would keep overriding the column.
                if (sourceContentColumn.Width != m_zeroGridLength)
                {
                    sourceContentColumn.Width = m_defaultGridLength;
                    sourceContentColumn.BeginAnimation(ColumnDefinition.WidthProperty, null);
                    // After a restore, the next run must shrink the column again.
                    m_maximizeAnimation.To = m_zeroGridLength;
                }
                else
                {
                    sourceContentColumn.Width = m_zeroGridLength;
                    sourceContentColumn.BeginAnimation(ColumnDefinition.WidthProperty, null);
                    // After a maximize, the next run grows the column from 0 back to the saved
                    // width.
                    m_maximizeAnimation.From = m_zeroGridLength;
                    m_maximizeAnimation.To = m_defaultGridLength;
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// Method JalneVan_UI.galleryButton_Click
        /// </summary>
        /// <param name="sender">Takes object as input</param>
        /// <param name="e">RoutedEventArgs variable is instantiated</param>
        private void galleryButton_Click(object sender, RoutedEventArgs e)
        {
            // The button is disabled while the view switches, so fast repeated clicks do not
            // toggle it twice. XAML wires both Click and MouseDoubleClick to this handler.
            galleryButton.IsEnabled = false;
            try
            {
                if (m_isGalleryView)
                {
                    m_isGalleryView = false;
                    this.CoverListView.RestoreListView();

                    if (galleryButtonImage.Source == m_GalleryHover)
                    {
                        galleryButtonImage.Source = m_ListHover;
                    }
                    else
                    {
                        galleryButtonImage.Source = m_ListAct;
                    }
                }
                else
                {
                    m_isGalleryView = true;
                    this.CoverListView.MaximizeListView();

                    if (galleryButtonImage.Source == m_ListHover)
                    {
                        galleryButtonImage.Source = m_GalleryHover;
                    }
                    else
                    {
                        galleryButtonImage.Source = m_GalleryAct;
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
            galleryButton.IsEnabled = true;
        }
        private void setCursorToHand_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }
        private void setCursorToNormal_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// Method JalneVan_UI.galleryButton_MouseEnter
        /// </summary>
        /// <param name="sender">Takes object as input</param>
        /// <param name="e">RoutedEventArgs variable is instantiated</param>
        private void galleryButton_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {

                setCursorToHand_MouseEnter(sender, e);
                if (m_isGalleryView)
                {
                    galleryButtonImage.Source = m_GalleryHover;
                }
                else
                {
                    galleryButtonImage.Source = m_ListHover;
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// Method JalneVan_UI.galleryButton_MouseLeave
        /// </summary>
        /// <param name="sender">Takes object as input</param>
        /// <param name="e">RoutedEventArgs variable is instantiated</param>
        private void galleryButton_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {

                setCursorToNormal_MouseLeave(sender, e);
                if (m_isGalleryView)
                {
                    galleryButtonImage.Source = m_GalleryAct;
                }
                else
                {
                    galleryButtonImage.Source = m_ListAct;
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// Method JalneVan_UI.maxButton_MouseEnter
        /// </summary>
        /// <param name="sender">Takes object as input</param>
        /// <param name="e">RoutedEventArgs variable is instantiated</param>
        private void maxButton_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {

                setCursorToHand_MouseEnter(sender, e);
                if (m_isMaximized)
                {
                    maxButtonImage1.Source = m_RestoreHover;
                }
                else
                {
                    maxButtonImage1.Source = m_MaxHover;
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// Method JalneVan_UI.maxButton_MouseLeave
        /// </summary>
        /// <param name="sender">Takes object as input</param>
        /// <param name="e">RoutedEventArgs variable is instantiated</param>
        private void maxButton_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {

                setCursorToNormal_MouseLeave(sender, e);
                if (m_isMaximized)
                {
                    maxButtonImage1.Source = m_RestoreAct;
                }
                else
                {
                    maxButtonImage1.Source = m_MaxAct;
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// Method JalneVan_UI.libraryButton_MouseEnter
        /// </summary>
        /// <param name="sender">Takes object as input</param>
        /// <param name="e">RoutedEventArgs variable is instantiated</param>
        private void libraryButton_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Hand;
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// Method JalneVan_UI.libraryButton_MouseLeave
        /// </summary>
        /// <param name="sender">Takes object variable as input</param>
        /// <param name="e">MouseEventArgs is instantiated</param>
        private void libraryButton_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// Method JalneVan_UI.searchBox_MouseLeftButtonDown
        /// </summary>
        /// <param name="sender">Takes object variable as input</param>
        /// <param name="e">MouseButtonEventArgs variable is passed as an argument</param>
        private void searchBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // When the box is clicked while showing the placeholder, the placeholder is
                // cleared so the user types into an empty box.
                if (searchBox.Text.ToLower(CultureInfo.InvariantCulture) == m_objCultureInformation.RetrieveCultureInfo(RoundedLabel).ToLower(CultureInfo.InvariantCulture))
                {
                    searchBox.Text = EmptyString;
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// Method JalneVan_UI.searchBox_PreviewLostKeyboardFocus
        /// </summary>
        /// <param name="sender">Takes object variable as input</param>
        /// <param name="e">KeyboardFocusChangedEventArgs variable is passed as an argument</param>
        private void searchBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                // The placeholder is put back when the box loses focus empty. Both focus events do
                // this, so either one alone is enough.
                if (searchBox.Text == string.Empty)
                {
                    searchBox.Text = m_objCultureInformation.RetrieveCultureInfo(RoundedLabel);
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        /// <summary>
        /// Method JalneVan_UI.searchBox_LostFocus
        /// </summary>
        /// <param name="sender">Takes object variable as input</param>
        /// <param name="e">RoutedEventArgs variable is passed as an argument</param>
        private void searchBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (searchBox.Text == string.Empty)
                {
                    searchBox.Text = m_objCultureInformation.RetrieveCultureInfo(RoundedLabel);
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
        #endregion
        #endregion
    }
}
