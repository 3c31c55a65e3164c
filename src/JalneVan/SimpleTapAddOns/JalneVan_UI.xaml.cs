/*
 * Lists the user's audio from the Windows Media Player library and its playlists in a WPF control,
 * and keeps that list in step with mp3 files in the Windows Music library. On load it loads the
 * DLLs next to its own assembly and looks for a type named Source. For each one found, Initialize
 * sets up the player, the media collection and two BackgroundWorkers: a startup worker that reads
 * playlists and adds unseen files, and a GUI worker that refills the list view whenever
 * SetSourceActive(true) runs. FileSystemWatchers on the Music library folders pass changed files
 * to AddMedia from their own threads. The workers and watchers share mediaDataObjects, the query
 * cursor fields and the album-art cache. The rest handles renaming playlists in place, search, and
 * the maximize and gallery toggles with their button images.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Reflection;
using System.IO;
using System.ComponentModel;
using System.Windows.Threading;
using WMPLib;
using MediaSources;
using Microsoft.WindowsAPICodePack.Shell;
using Evritra.TVT.Core.Logging;
using JalneVan.SimpleTapAddOns.Model;
using JalneVan.SimpleTapAddOns.ViewModel;

namespace JalneVan.SimpleTapAddOns
{
    public partial class JalneVan_UI : UserControl, IDisposable
    {
        #region Button Image Property

        /// <summary>
        /// Each button has an inactive, an active and a hover image, all loaded in JalneVan_Loaded.
        /// The hover and toggle handlers compare an Image's Source against these instances by
        /// reference, so the same objects must be assigned as were loaded.
        /// </summary>
        private BitmapImage GalleryInact;
        private BitmapImage GalleryAct;
        private BitmapImage GalleryHover;
        private BitmapImage ListInact;
        private BitmapImage ListAct;
        private BitmapImage ListHover;
        private BitmapImage MaxInact;
        private BitmapImage MaxAct;
        private BitmapImage MaxHover;
        private BitmapImage MaximizeInact;
        private BitmapImage MaximizeAct;
        private BitmapImage MaximizeHover;
        private BitmapImage RestoreInact;
        private BitmapImage RestoreAct;
        private BitmapImage RestoreHover;

        #endregion Button Image Property
        #region Fields

        List<SourceData> Sources;             // List of all media sources
        IMediaSource obj = null;              // Media Source Object
        WindowsMediaPlayer mediaplayerclass;  // Windows Media Player instance.
        IWMPMediaCollection2 mediaCollection; // Primary library source.
        IWMPPlaylist AllFilesPlaylist;        // Playlist that returns all currently known media files.
        IWMPPlaylistArray AllPlaylists;       // All playlists in the player known to C# application.
        /// <summary>
        /// Becomes true once the player grants full media access in checkMediaPlayerAccess. A
        /// refused request leaves it false, so the next call asks again.
        /// </summary>
        bool fullMediaPlayerAccess = false;

        /// <summary>
        /// Keyed by media file path. A value is the IWMPMedia that AddMedia got from the
        /// collection, the MediaData that NewMediaDataObject built for a source URL, or null when
        /// adding failed or the file was not audio. workerGUI_DoWork reuses a MediaData found here
        /// instead of reading the attributes again.
        /// </summary>
        Hashtable mediaDataObjects;

        System.Windows.Threading.DispatcherTimer newPlaylistTimer;
        /// <summary>
        /// True while this source is shown. SetSourceActive(true) sets it, and AddMedia and both
        /// workers add items to the view only while it holds.
        /// </summary>
        bool sourceActive = false;
        ShellLibrary shellLibraries;
        /// <summary>
        /// worker is started once by Initialize to read playlists and add unseen files, and it
        /// can't be cancelled. workerGUI refills the view on each activation and can be cancelled.
        /// </summary>
        BackgroundWorker worker;
        BackgroundWorker workerGUI;
        IMediaSource last_selected;

        /// <summary>
        /// Shared argument instances sent with SourceWorking: busy when a GUI worker run starts,
        /// complete when it ends.
        /// </summary>
        SourceWorkingEventArgs busy = new SourceWorkingEventArgs() { IsBusy = true };
        SourceWorkingEventArgs complete = new SourceWorkingEventArgs() { IsBusy = false };

        /// <summary>
        /// Maps the path of each watched file that raised an event to the time of that event.
        /// watcher_FileChanged locks on this table while it queues a path and handles one.
        /// </summary>
        Hashtable watcherFiles = new Hashtable();
        List<FileSystemWatcher> fileWatchers = new List<FileSystemWatcher>();

        #endregion
        #region IMediaSource Events

        /// <summary>
        /// Raised by sendSourceActiveRequest. JalneVan_Loaded subscribes MainWindow_SourceActive to
        /// it, so raising it ends in SetSourceActive(true) on this same control.
        /// </summary>
        public event EventHandler SourceActive;

        public event EventHandler<ShowContentEventArgs> ShowContent;

        public event EventHandler<ShowContentEventArgs> HideContent;

        /// <summary>
        /// Raised with busy when startBackgroundWorkerGUI begins a run and with complete when the
        /// run ends. JalneVan_Loaded subscribes MainWindow_SourceWorking to it, which switches the
        /// cursor.
        /// </summary>
        public event EventHandler<SourceWorkingEventArgs> SourceWorking;

        #endregion IMediaSource Event

        #region IMediaPlugin Events

        public event EventHandler<MediaAddedEventArgs> MediaAdded;

        #endregion IMediaPlugin Events

        #region Data Access Methods
        /// <summary>
        /// Looks up display strings by key; every tooltip, label and the search placeholder come
        /// from it.
        /// </summary>
        CultureInformation objCultureInformation = new CultureInformation();
        JalneVanViewModel objJalneVanViewModel = new JalneVanViewModel();

        /// <summary>
        /// Sizes from the primary monitor height through Windows Forms SystemInformation. A
        /// 1080-pixel screen, for example, gives the cover list 980 and the right panel 1080.
        /// </summary>
        public JalneVan_UI()
        {
            InitializeComponent();
            this.CoverListView.Height = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height-100;
            rightcontent.Height = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height;
        }

        #region WPF Initializing Elements
        /// <summary>
        /// Runs once the control is loaded. It loads the button images and tooltips, defaults
        /// sorting to Album ascending when nothing is stored, and hooks cursor and mouse handling.
        /// Then it loads each DLL beside this assembly and, for a type named Source, calls
        /// Initialize and SetSourceActive(true). An exception outside the per-DLL load is logged
        /// and stops the rest of the setup, including the tooltip and label text at the end.
        /// </summary>
        private void JalneVan_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                //Image Button Source
                GalleryInact = new BitmapImage(new Uri("pack://application:,,/JalneVan;component/Images/GalleryInact.png"));
                GalleryAct = new BitmapImage(new Uri("pack://application:,,/JalneVan;component/Images/GalleryAct.png"));
                GalleryHover = new BitmapImage(new Uri("pack://application:,,/JalneVan;component/Images/GalleryRollo.png"));

                ListInact = new BitmapImage(new Uri("pack://application:,,/JalneVan;component/Images/ListInact.png"));
                ListAct = new BitmapImage(new Uri("pack://application:,,/JalneVan;component/Images/ListAct.png"));
                ListHover = new BitmapImage(new Uri("pack://application:,,/JalneVan;component/Images/ListRollo.png"));

                MaxInact = new BitmapImage(new Uri("pack://application:,,/JalneVan;component/Images/MaxInact.png"));
                MaxAct = new BitmapImage(new Uri("pack://application:,,/JalneVan;component/Images/MaxAct.png"));
                MaxHover = new BitmapImage(new Uri("pack://application:,,/JalneVan;component/Images/MaxRollo.png"));

                MaximizeInact = new BitmapImage(new Uri("pack://application:,,/JalneVan;component/Images/MaximizeInact.png"));
                MaximizeAct = new BitmapImage(new Uri("pack://application:,,/JalneVan;component/Images/MaximizeAct.png"));
                MaximizeHover = new BitmapImage(new Uri("pack://application:,,/JalneVan;component/Images/MaximizeRollo.png"));

                RestoreInact = new BitmapImage(new Uri("pack://application:,,/JalneVan;component/Images/RestoreInact.png"));
                RestoreAct = new BitmapImage(new Uri("pack://application:,,/JalneVan;component/Images/RestoreAct.png"));
                RestoreHover = new BitmapImage(new Uri("pack://application:,,/JalneVan;component/Images/RestoreRollo.png"));
                // The control starts restored and in list view, so the max button shows its active
                // image and the gallery button shows the list image.
                maxButtonImage1.Source = MaxAct;
                //Tool Tips added
                maxButtonImage1.ToolTip = objCultureInformation.RetrieveCultureInfo("EvritraTVUIMaxTooltip");
                galleryButtonImage.Source = ListAct;
                galleryButtonImage.ToolTip = objCultureInformation.RetrieveCultureInfo("galleryButton");

                this.MouseDown += new MouseButtonEventHandler(window_MouseDown);
                
                // The player control gets the same list view that this control fills.
                MusicPlayerControl.CoverListView = this.CoverListView;
                
                if (this.CoverListView.LastSortedColumn == null ||
                    this.CoverListView.LastSortedColumn == string.Empty)
                {
                    this.CoverListView.SetLastSortedColumn("SortColumn","Album");
                }

                if (this.CoverListView.LastSortedDirection == null ||
                    this.CoverListView.LastSortedDirection == string.Empty)
                {
                    this.CoverListView.SetLastSortedDirection("SortDirection", "Ascending");
                }

                // Both controls report into the same handler, so the cursor follows whichever one
                // reported last.
                MusicPlayerControl.SourceWorking += new EventHandler<SourceWorkingEventArgs>(MainWindow_SourceWorking);
                UserControl.SourceWorking += new EventHandler<SourceWorkingEventArgs>(MainWindow_SourceWorking);

                // Get .dlls from current directory, find all assemblies within
                // that have types named "Source", and initialize this view with them.
                // retrieve the location of the current assembly
                Sources = new List<SourceData>();


                // CodeBase is a URI, not a path. UriBuilder.Path plus unescaping turns it into a
                // local path, with "%20" becoming a space, and GetDirectoryName leaves the folder
                // that holds the DLLs.
                string assemblyPath = Assembly.GetExecutingAssembly().CodeBase;

                // create a uri to the assembly path
                UriBuilder uri = new UriBuilder(assemblyPath);

                // unescape the uri to handle spaces and such
                string tmp = Uri.UnescapeDataString(uri.Path);

                // get the path to the directory
                tmp = System.IO.Path.GetDirectoryName(tmp);

                // create a direct info object from the dir
                DirectoryInfo dirs = new DirectoryInfo(tmp);

                // loop through all current .dll files in the library directory
                foreach (FileInfo f in dirs.GetFiles("*.dll"))
                {
                    if (f.Name == "Interop.WMPLib.dll") continue;

                    // LoadFrom throws for a native DLL, and GetTypes for an assembly that fails to
                    // load its types. Such a DLL is logged and skipped, and the scan goes on.
                    Type[] cs;
                    try
                    {
                        Assembly library = Assembly.LoadFrom(f.FullName);
                        cs = library.GetTypes();
                    }
                    catch (Exception ex)
                    {
                        CLog.writeException(ex.Message, "JalneVan_Loaded", ex, 0, null, null);
                        continue;
                    }
                    // Only the first type named exactly "Source" in each assembly is used. The
                    // break ends the search in that assembly, but the outer loop goes on to the
                    // next DLL.
                    for (int j = 0; j < cs.Length; j++)
                    {

                        // pick up the class named "Source"
                        if (cs[j].Name.Equals("Source"))
                        {
                            // obj is null when the type does not implement IMediaSource, yet the
                            // handlers, Initialize and SetSourceActive below still run; only
                            // last_selected depends on it. CreateInstance throws when the type has
                            // no public parameterless constructor, and that exception reaches the
                            // outer catch.
                            obj = Activator.CreateInstance(cs[j]) as IMediaSource;

                            this.SourceActive += new EventHandler(MainWindow_SourceActive);
                            this.SourceWorking += new EventHandler<SourceWorkingEventArgs>(MainWindow_SourceWorking);

                            // Initialize must come before SetSourceActive. It stores the list view
                            // that SetSourceActive clears and fills, and it creates the GUI worker
                            // that SetSourceActive starts.
                            Initialize(this.CoverListView);

                            // set to true, sources are always active by default.
                            SetSourceActive(true);

                            if (obj == null)
                            {
                                break;
                            }

                            last_selected = obj;
                            break;
                        }
                    }
                }

                // Localized text for the search box, the Go button and the heading. The max and
                // gallery tooltips set earlier are replaced here by the values for these later
                // keys.
                searchBox.ToolTip = objCultureInformation.RetrieveCultureInfo("JalneVanUISearchTooltip");
                btnGo.Content = objCultureInformation.RetrieveCultureInfo("JalneVanUIGoContent");
                btnGo.ToolTip = objCultureInformation.RetrieveCultureInfo("JalneVanUIGoTooltip");
                lblHeading.Content = objCultureInformation.RetrieveCultureInfo("JalneVanUIHeadingContent");
                lblHeading.ToolTip = objCultureInformation.RetrieveCultureInfo("JalneVanUIHeadingToolTip");
                imgHeading.ToolTip = objCultureInformation.RetrieveCultureInfo("JalneVanUIImageTooltip");
                maxButtonImage1.ToolTip = objCultureInformation.RetrieveCultureInfo("JalneVanUIMaxTooltip");
                galleryButtonImage.ToolTip = objCultureInformation.RetrieveCultureInfo("JalneVanUIGalleryTooltip");
                maxButtonImage1.ToolTip = objCultureInformation.RetrieveCultureInfo("JalneVanUIMaxTooltip");
                searchBox.RoundedLabel.Content = objCultureInformation.RetrieveCultureInfo("JalneVanUISearchTooltip");

            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "JalneVan_Loaded", ex, 0, null, null);
            }
        }
        #endregion

        #region IMediaSource Members

        public Window Owner
        {
            get;
            set;
        }
        #endregion

        #region IMediaPlugin Members


        /// <summary>
        /// Fixed values reported to the host: rank 5 and a constant heading.
        /// </summary>
        public int Rank
        {
            get { return 5; }
        }

        public string Heading
        {
            get { return "Media Player Library"; }
        }

        /// <summary>
        /// Sets up the player state that every later query uses. It keeps the given list view,
        /// creates a WindowsMediaPlayer and its media collection, creates the path table, prepares
        /// the search box and the playlist timer, starts the startup worker, and creates the GUI
        /// worker without running it. It returns true in every case: failures are only logged, and
        /// the steps after the failing one do not run.
        /// </summary>
        public bool Initialize(IMediaListView mediaListView)
        {
            try
            {
                cf = mediaListView;

                mediaplayerclass = new WindowsMediaPlayer();

                // continue to get the playlists and media collection.
                if (mediaplayerclass != null)
                {
                    mediaCollection = mediaplayerclass.mediaCollection as IWMPMediaCollection2;
                }

                // Both workers and the watcher threads write this table, so it is synchronized.
                mediaDataObjects = Hashtable.Synchronized(new Hashtable());

                // Starts the search box on the placeholder text that btnGo_Click and the search
                // box focus handlers compare against.
                searchBox.Text = objCultureInformation.RetrieveCultureInfo("RoundedLabel");
                txtHeadingPanel.Text= objCultureInformation.RetrieveCultureInfo("PropHeading");                        
                searchBox.HorizontalAlignment = HorizontalAlignment.Left;
                searchBox.KeyUp += new KeyEventHandler(searchBox_KeyUp);
                newPlaylistTimer = new System.Windows.Threading.DispatcherTimer();
                newPlaylistTimer.Interval = TimeSpan.FromMilliseconds(5);
                newPlaylistTimer.Tick += new EventHandler(PlaylistTimerTick);
                newPlaylistTimer.Stop();

                // start a background worker thread to
                // get media file data from WMP in a 
                // separate thread.
                startBackgroundWorker();
                // setup worker to populate album titles in cover flow.
                setupBackgroundWorkerGUI();

            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "InitializeView", ex, 0, null, null);
            }
            return true;
        }
        #endregion

        // this is only called when a source is changed/deactivated.

        public void Uninitialize()
        {
            // Cancels the GUI worker without setting restartWorkerGUI, so workerGUI_Completed does
            // not start a new run. The startup worker and the file watchers keep going.
            if (workerGUI != null)
            {
                workerGUI.CancelAsync();
            }
        }

        /// <summary>
        /// Stops and releases each file watcher and drops the worker references. A worker that is
        /// already running is not cancelled by this.
        /// </summary>
        public void Dispose()
        {
            try
            {
                foreach (FileSystemWatcher watcher in fileWatchers)
                {
                    watcher.Dispose();
                }
                fileWatchers.Clear();

                if (worker != null)
                {
                    worker = null;
                }

                if (workerGUI != null)
                {
                    workerGUI = null;
                }
               
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "Dispose", ex, 0, null, null);
            }
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// With true, it clears the view, adds the column layout only on the first activation (play
        /// button 30, Track 36, Title 300, Artist 80, Album 125, Genre 80), and reloads the items
        /// through the GUI worker. With false, it marks the source inactive and resets the All
        /// Music label style. In both cases it clears sourceActiveRequest, so
        /// sendSourceActiveRequest can raise SourceActive again.
        /// </summary>
        public void SetSourceActive(bool isActive)
        {
            try
            {
                if (isActive)
                {

                    // Clear the list.
                    cf.ClearAllItems();

                    // big change, if no row first time very slow. 
                    //only populating play button column first time.
                    if (!sourceActive)
                    {
                        sourceActive = true;
                        cf.RemoveAllColumns();
                        cf.AddPlayButtonColumnToView(30, false);
                        cf.AddColumnToView("Track", 36);
                        cf.AddColumnToView("Title", 300);
                        cf.AddColumnToView("Artist", 80);
                        cf.AddColumnToView("Album", 125);
                        cf.AddColumnToView("Genre", 80);

                    }

                    // A BackgroundWorker throws if RunWorkerAsync is called while it is busy. A
                    // running worker is therefore cancelled with restartWorkerGUI set, and
                    // workerGUI_Completed starts the new run; an idle worker starts now.
                    if (workerGUI != null)
                    {
                        if (workerGUI.IsBusy)
                        {
                            restartWorkerGUI = true;
                            workerGUI.CancelAsync();
                        }
                        else
                        {
                            startBackgroundWorkerGUI();
                        }
                    }

                }
                else
                {
                    sourceActive = false;
                    ((Label)allmusicButton.Content).Foreground = MediaColors.DefaultSelection;
                    ((Label)allmusicButton.Content).FontWeight = FontWeights.Normal;
                }

                sourceActiveRequest = false;

            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "SetSourceActive", ex, 0, null, null);
            }
        }

        IMediaListView cf;
        /// <summary>
        /// Adds a media file to the library and to the list view.
        /// </summary>
        public void AddMedia(MediaAddedEventArgs eventArgs)
        {
            // Treats the caller as being off the startup worker's thread, so items reach the view
            // through the dispatcher.
            AddMedia(eventArgs, false);
        }

        /// <summary>
        /// Adds the file at eventArgs.FileName to the player's media collection. When its MediaType
        /// starts with "audio", it builds a MediaData and shows it if the source is active. Pass
        /// true for inWorkerThread only on the startup worker's thread, since that path reports
        /// through worker.ReportProgress; other callers go through the application dispatcher. A
        /// file whose add throws, or that is not audio, ends with a null entry.
        /// </summary>
        public void AddMedia(MediaAddedEventArgs eventArgs, bool inWorkerThread)
        {
            try
            {
                if (mediaDataObjects != null)
                {
                    // Dropping any earlier entry means every call adds the file to the collection
                    // again and reads its attributes afresh, so a changed file gets current
                    // values.
                    if (mediaDataObjects.ContainsKey(eventArgs.FileName))
                    {
                        mediaDataObjects.Remove(eventArgs.FileName);
                    }

                    if (mediaDataObjects[eventArgs.FileName] == null)
                    {
                        try
                        {
                            // An exception from add, including one caused by a missing collection,
                            // is swallowed. It leaves the entry null, which skips the rest.
                            mediaDataObjects[eventArgs.FileName] = mediaCollection.add(eventArgs.FileName);
                        }
                        catch
                        {
                            mediaDataObjects[eventArgs.FileName] = null;
                        }

                        if (mediaDataObjects[eventArgs.FileName] != null)
                        {

                            IWMPMedia media = mediaDataObjects[eventArgs.FileName] as IWMPMedia;

                            if (media != null)
                            {
                                string mType = media.getItemInfo("MediaType");

                                if (mType != null && mType.StartsWith("audio", StringComparison.Ordinal))
                                {
                                    // NewMediaDataObject stores the result under media.sourceURL.
                                    // SaveAlbumPicture may copy a cover image to disk at this
                                    // point.
                                    MediaData m = NewMediaDataObject(media.sourceURL, media.getItemInfo("Title"), media.getItemInfo("Artist"), media.getItemInfo("Album"), media.getItemInfo("Genre"), SaveAlbumPicture(media), media, media.getItemInfo("OriginalIndex"));
                                    if (sourceActive && m != null)
                                    {
                                        if (inWorkerThread)
                                        {
                                            // Progress code 20 tells worker_ProgressChanged that
                                            // the state is a MediaData. The event is raised on the
                                            // thread that started the worker.
                                            worker.ReportProgress(20, m);
                                        }
                                        else
                                        {
                                            // BeginInvoke does not wait. The caller, such as a
                                            // watcher thread holding the watcherFiles lock, goes
                                            // on while the UI thread adds the item at Send
                                            // priority.
                                            System.Windows.Application.Current.Dispatcher.BeginInvoke(
                                            System.Windows.Threading.DispatcherPriority.Send,
                                            new System.Threading.ThreadStart(() =>
                                            {
                                                cf.AddItemToView(m);
                                            }
                                                ));
                                        }
                                    }
                                }
                                else
                                {
                                    // Non-audio media is taken out of the collection again, with
                                    // false for the second argument of remove.
                                    mediaCollection.remove(media, false);
                                    mediaDataObjects[eventArgs.FileName] = null;
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "AddMedia", ex, 0, null, null);
            }
        }

        /// <summary>
        /// Builds a MediaData for one audio file and records it in mediaDataObjects under file,
        /// replacing whatever was there. track comes from the OriginalIndex attribute and is parsed
        /// as an integer in the current culture. "7" gives Track 7, while null, "" or "7/12" fail
        /// to parse and give 0.
        /// </summary>
        MediaData NewMediaDataObject(string file, string title, string artist, string album, string genre, string imagefile, object data, string track)
        {
            MediaData m = new MediaData();
            m.Owner = this;
            m.FileType = MediaType.Audio;
            m.File = file;
            m.Title = title;
            m.Artist = artist;
            m.Album = album;
            m.Genre = genre;
            m.ImageFile = imagefile;
            m.Data = data;

            int trackNumber = 0;
            if (int.TryParse(track, System.Globalization.NumberStyles.Integer,
                System.Globalization.CultureInfo.CurrentCulture, out trackNumber))
            {
                m.Track = trackNumber;
            }
            else
            {
                m.Track = 0;
            }

            mediaDataObjects[file] = m;

            return m;
        }
        #endregion

        #region Windows Media Player Plugin
        private void startBackgroundWorker()
        {
            try
            {
                // Loads the user's Music library, opened read-only. Its folders feed the watchers
                // below and also the scan in worker_DoWork, which reuses shellLibraries.
                shellLibraries = ShellLibrary.Load(KnownFolders.MusicLibrary, true);
                foreach (ShellFileSystemFolder folder in shellLibraries)
                {
                    if (System.IO.Directory.Exists(folder.Path))
                    {
                        // One watcher per Music library folder, covering subdirectories, and only
                        // for files matching *.mp3. Created and renamed files, and changes to
                        // attributes or last-write time, lead to AddMedia. It is kept until
                        // Dispose.
                        FileSystemWatcher watcher = new FileSystemWatcher(folder.Path, "*.mp3");
                        watcher.IncludeSubdirectories = true;
                        watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.Attributes | NotifyFilters.LastWrite;
                        watcher.Created += new FileSystemEventHandler(watcher_FileChanged);
                        watcher.Renamed += new RenamedEventHandler(watcher_FileChanged);
                        watcher.Changed += new FileSystemEventHandler(watcher_FileChanged);
                        watcher.EnableRaisingEvents = true;
                        fileWatchers.Add(watcher);
                    }
                }

                // The startup worker reports playlists with code 10 and files with code 20. It
                // starts at once, while the GUI worker created later waits for SetSourceActive.
                worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;
                worker.DoWork += new DoWorkEventHandler(worker_DoWork);
                worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_Completed);
                worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "Start Background Worker", ex, 0, null, null);
            }
        }

        /// <summary>
        /// Runs on the startup worker's thread. It posts each playlist that holds audio, except the
        /// one named by the heading tooltip text and "All Music". Then it resets the file cursor
        /// and walks every Music library folder, so mp3 files missing from the collection are
        /// added. QueryMediaPlayerForAudioLists must run before the loop, because it resets the
        /// playlist cursor that LoadNextAudioPlaylist advances.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Load Playlists.
            QueryMediaPlayerForAudioLists();
            while (LoadNextAudioPlaylist())
            {
                if (CurrentAudioPlaylistName != objCultureInformation.RetrieveCultureInfo("JalneVanUIHeadingToolTip") && CurrentAudioPlaylistName != "All Music")
                {
                    PlaylistData p = new PlaylistData();
                    p.Name = CurrentAudioPlaylistName;
                    p.Data = CurrentAudioPlaylistObject;
                    if (worker != null)
                    {
                        worker.ReportProgress(10, p);
                    }
                }
            }

            // Load All Media into the List View in a Background thread. The lock keeps this reset
            // out of a listing that the GUI worker is running.
            lock (queryFilesLock)
            {
                QueryMediaPlayerForAudioFiles();
            }

            try
            {
                foreach (ShellFileSystemFolder folder in shellLibraries)
                {
                    ScanMusicDirectory(folder.Path);
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "Worker Do Work", ex, 0, null, null);
            }
        }

        /// <summary>
        /// Runs on the thread that started the worker. Code 10 adds a PlaylistData to the playlist
        /// list box; code 20 adds a MediaData to the view if the source is still active. Other
        /// codes are ignored.
        /// </summary>
        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 10)
            {
                listboxPlaylist.Items.Add(e.UserState as PlaylistData);
            }
            else if (e.ProgressPercentage == 20)
            {
                if (sourceActive)
                {
                    cf.AddItemToView(e.UserState as MediaData);
                }
            }
        }

        /// <summary>
        /// Each mp3 in the folder whose full path matches no SourceURL in the collection goes to
        /// AddMedia with inWorkerThread true, so this must run on the startup worker's thread. Each
        /// subfolder is then scanned the same way. An exception, such as access denied, ends the
        /// scan of this folder and its remaining subfolders. It is logged, and the parent goes on
        /// with its next subfolder.
        /// </summary>
        void ScanMusicDirectory(string musicDir)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(musicDir);

                //Scan MusicDir Only

                foreach (FileInfo fileInfo in dir.GetFiles("*.mp3"))
                 {
                     WMPLib.IWMPPlaylist localFilePlaylist = mediaCollection.getByAttribute("SourceURL", fileInfo.FullName);
                     if (localFilePlaylist.count == 0)
                     {
                         MediaAddedEventArgs e = new MediaAddedEventArgs();
                         e.FileName = fileInfo.FullName;

                         AddMedia(e, true);
                     }
                 }


                // Scan All Subdirectories

                foreach (DirectoryInfo di in dir.GetDirectories())
                {
                    ScanMusicDirectory(di.FullName);
                }
                    }
                    catch (Exception ex)
                    {
                        CLog.writeException(ex.Message, "Scan Music Directory", ex, 0, null, null);
                    }
                }
        /// <summary>
        /// Runs on a watcher thread for created, renamed and changed files; deletions are ignored.
        /// Each event stores its path with the current time. It then takes the first key the table
        /// enumerates, hands that path to AddMedia on the dispatcher path, and removes it. AddMedia
        /// runs while the lock is held, so events from other watchers wait until it returns.
        /// </summary>
        private void watcher_FileChanged(object sender, FileSystemEventArgs e)
        {
            if (e.ChangeType != System.IO.WatcherChangeTypes.Deleted)
            {
                // The table is locked while each event records its path and handles one queued
                // path, so the watcher threads don't write it at the same time, and the path
                // handled is the one that raised this event.
                lock (watcherFiles)
                {
                    watcherFiles[e.FullPath] = DateTime.Now;
                    // If there is no file processing request already.
                    if (watcherFiles.Count > 0)
                    {
                        string path = null;

                        ArrayList watcherKeys = new ArrayList(watcherFiles.Keys);
                        path = watcherKeys[0] as string;

                        if (path != null)
                        {
                            string filesToRemove = null;

                            FileInfo file = new FileInfo(path);
                            if (file != null)
                            {
                                MediaAddedEventArgs eAdded = new MediaAddedEventArgs();
                                eAdded.FileName = path;
                                AddMedia(eAdded, false);
                            }

                            // Remove path altogether from queue.
                            watcherFiles[path] = null;
                            filesToRemove = path;
                            if (filesToRemove != null)
                            {
                                watcherFiles.Remove(filesToRemove);
                            }
                        }

                        watcherKeys = null;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the cancellable GUI worker but does not start it. startBackgroundWorkerGUI
        /// starts it, and each run fills the view from one query.
        /// </summary>
        private void setupBackgroundWorkerGUI()
        {
            workerGUI = new BackgroundWorker();
            workerGUI.WorkerReportsProgress = true;
            workerGUI.WorkerSupportsCancellation = true;
            workerGUI.DoWork += new DoWorkEventHandler(workerGUI_DoWork);
            workerGUI.ProgressChanged += new ProgressChangedEventHandler(workerGUI_ProgressChanged);
            workerGUI.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workerGUI_Completed);
        }

        #endregion

        #region Background Worker GUI Plugin

        /// <summary>
        /// Set while a Query method resets its cursor. LoadNextAudioFile and LoadNextAudioPlaylist
        /// sleep in 100 ms steps until it clears.
        /// </summary>
        private bool GettingAudioFiles;
        /// <summary>
        /// Cursor over the current file query: the list, the index of the next entry to read, and
        /// the entry that LoadNextAudioFile last returned.
        /// </summary>
        IWMPPlaylist queryFiles;
        IWMPMedia queryCurrentFile;
        int queryFilesIndex;

        /// <summary>
        /// Matching cursor over the player's playlists, advanced by LoadNextAudioPlaylist.
        /// </summary>
        IWMPPlaylistArray queryPlaylists;
        IWMPPlaylist queryCurrentPlaylist;
        int queryPlaylistIndex;

        /// <summary>
        /// One-entry cache for SaveAlbumPicture: the last album key and the image path found for
        /// it. The path may be null when that album had no picture.
        /// </summary>
        string currentAlbumHash = null;
        string currentAlbumImage = null;

        /// <summary>
        /// Reports busy through SourceWorking, then runs the GUI worker with the selected playlist,
        /// or with null for the whole library, after telling the view which of the two it will
        /// show. Call it only while the worker is idle; SetSourceActive checks IsBusy first, and
        /// workerGUI_Completed calls it after a run has ended.
        /// </summary>
        private void startBackgroundWorkerGUI()
        {
            if (SourceWorking != null)
            {
                SourceWorking(this, busy);
            }

            PlaylistData playList = (PlaylistData)listboxPlaylist.SelectedItem;
            if (playList != null)
            {
                cf.CurrentViewIsPlaylist = true;
            }
            else
            {
                cf.CurrentViewIsPlaylist = false;
            }
            workerGUI.RunWorkerAsync(playList);
        }

        /// <summary>
        /// launchPlaylist is set by a double click on a playlist, so workerGUI_Completed plays the
        /// first item once the reload ends uncancelled. restartWorkerGUI is set when a reload is
        /// requested during a run.
        /// </summary>
        bool launchPlaylist;
        bool restartWorkerGUI;
        /// <summary>
        /// queryFilesLock serialises resetting and walking the shared file cursor between the two
        /// workers. albumPictureLock guards the album-art cache.
        /// </summary>
        object queryFilesLock = new object();
        object albumPictureLock = new object();

        /// <summary>
        /// True from the moment sendSourceActiveRequest raises SourceActive until SetSourceActive
        /// runs, so repeated clicks raise the event once.
        /// </summary>
        private bool sourceActiveRequest = false;
        /// <summary>
        /// Set by the preview handler when a click lands on an already selected playlist, and read
        /// by TextBlock_MouseLeftButtonDown to start renaming.
        /// </summary>
        bool editTextBlock;


        /// <summary>
        /// Runs on the GUI worker's thread. It resets the file cursor to the chosen playlist or to
        /// the whole audio library, then posts a MediaData for each file that exists. It reuses a
        /// MediaData stored in mediaDataObjects or builds one from the file's attributes. The loop
        /// ends when the list runs out, the source turns inactive or cancellation is seen. Progress
        /// 100 follows only a run that ended without either of the last two.
        /// </summary>
        private void workerGUI_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                PlaylistData playList = (PlaylistData)e.Argument;

                // The query and the listing hold the lock, so the startup worker can't reset the
                // list or its index in between.
                lock (queryFilesLock)
                {
                    if (playList != null)
                    {
                        QueryMediaPlayerForAudioFiles(playList.Data);
                    }
                    else
                    {

                        QueryMediaPlayerForAudioFiles();
                    }

                    MediaData mediaData;

                    // Setting e.Cancel inside the loop stops it at the next check. It also makes
                    // workerGUI_Completed see the run as cancelled.
                    while ((sourceActive && LoadNextAudioFile() && !e.Cancel))
                    {
                        mediaData = null;

                        if (CurrentAudioFileSource != string.Empty)
                        {
                            mediaData = mediaDataObjects[CurrentAudioFileSource] as MediaData;
                        }

                        if (mediaData == null)
                        {
                            // Building a new one reads the attributes and may copy album art
                            // through CurrentAudioFileImage.
                            mediaData = NewMediaDataObject(CurrentAudioFileSource, GetCurrentAudioFileInfo("Title"), GetCurrentAudioFileInfo("Artist"), GetCurrentAudioFileInfo("Album"), GetCurrentAudioFileInfo("Genre"), CurrentAudioFileImage, CurrentAudioFileObject, GetCurrentAudioFileInfo("OriginalIndex"));
                        }
                        if (workerGUI != null)
                        {
                            if (workerGUI.CancellationPending)
                            {
                                e.Cancel = true;
                            }
                            else
                            {
                                workerGUI.ReportProgress(0, mediaData);
                            }
                        }
                    }
                }

                if (workerGUI != null && sourceActive && !e.Cancel)
                {
                    workerGUI.ReportProgress(100); // All done.
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "WorkerGUI Do Work", ex, 0, null, null);
            }
        }

        /// <summary>
        /// Runs on the UI thread. Only progress code 0 carries an item, and the closing 100 report
        /// is ignored.
        /// </summary>
        void workerGUI_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Items of a run that a new selection replaces are dropped, since the view was cleared.
            if (sourceActive && e.ProgressPercentage == 0 && !restartWorkerGUI)
            {
                cf.AddItemToView(e.UserState as MediaData);
            }
        }

        /// <summary>
        /// Reports complete first, so the cursor resets even when a restart follows at once and
        /// reports busy again.
        /// </summary>
        void workerGUI_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            if (SourceWorking != null)
            {
                SourceWorking(this, complete);
            }

            // A run that SetSourceActive cancelled is restarted straight away, even when it ended
            // before seeing the cancel, and the restart picks up the playlist selected at that
            // moment. A run that Uninitialize cancelled stays stopped.
            if (restartWorkerGUI)
            {
                restartWorkerGUI = false;
                startBackgroundWorkerGUI();
            }
            else if (e.Error != null)
            {
                CLog.writeException(e.Error.Message, "workerGUI_Completed", e.Error, 0, null, null);
            }
            else if (launchPlaylist && !e.Cancelled)
            {
                launchPlaylist = false;
                cf.LaunchItem(0);    // The first item is already the correct playlist.
            }
        }
        #endregion

        #region Windows Media Player Cover Flow Album Art

        /// <summary>
        /// This section of the code is for getting the metadata music playlists out of Windows Media Player
        /// and the larger albumn art for bigger jpgs in the cover flow view.
        /// </summary>

        /// <summary>
        /// Query the Windows Media Player objects.  Start the enumeration of data.
        /// </summary>
        public void QueryMediaPlayerForAudioFiles()
        {
            // Points the file cursor at every audio item in the media collection.
            QueryMediaPlayerForAudioFiles(null);
        }

        /// <summary>
        /// Query the Windows Media Player objects.  Start the enumeration of data.
        /// </summary>
        /// <param name="windowsMediaPlayerPlaylist">Optional. Will query a playlist returned by Windows Media Player only and return it separately</param>
        public void QueryMediaPlayerForAudioFiles(object windowsMediaPlayerPlaylist)
        {
            // A null argument queries the whole collection for MediaType Audio. The first call
            // builds that list from the collection made in Initialize; later calls fetch the
            // collection from the player again and requery, so media added since then appears. Any
            // other argument must be an IWMPPlaylist, which becomes the cursor's list. Either way
            // the index restarts at 0.
            try
            {
                // Makes LoadNextAudioFile wait until the reset below has finished.
                GettingAudioFiles = true;
                if (windowsMediaPlayerPlaylist == null)
                {
                    if (AllFilesPlaylist == null)
                    {
                        if (mediaplayerclass != null && mediaCollection != null)
                        {
                            AllFilesPlaylist = mediaCollection.getByAttribute("MediaType", "Audio");
                        }
                    }
                    else
                    {
                        mediaCollection = mediaplayerclass.mediaCollection as IWMPMediaCollection2;
                        if (mediaCollection != null)
                        {
                            AllFilesPlaylist = mediaCollection.getByAttribute("MediaType", "Audio");
                        }
                    }

                    queryFiles = AllFilesPlaylist;
                }
                else
                {
                    queryFiles = (IWMPPlaylist)windowsMediaPlayerPlaylist;
                }
                queryFilesIndex = 0;
                queryCurrentFile = null;
                GettingAudioFiles = false;
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "Query Media Player For Audio Files", ex, 0, null, null);
            }
        }

        /// <summary>
        /// Moves the cursor to the next entry whose source file exists on disk and returns true,
        /// leaving that entry in queryCurrentFile. At the end of the list it returns false with no
        /// current file, and it also returns false once JalneVan_Impl.IsClosed is set. With entries
        /// [a missing, b present, c missing], the first call skips a and returns b; the second
        /// skips c and returns false.
        /// </summary>
        public bool LoadNextAudioFile()
        {      
            // Once IsClosed on JalneVan_Impl is set, enumeration ends and every background loop
            // that calls this stops.
            if (!JalneVan_Impl.IsClosed)
            {           
                while (GettingAudioFiles)
                {
                    System.Threading.Thread.Sleep(100);
                }

                if (queryFiles == null || queryFilesIndex >= queryFiles.count)
                {
                    queryCurrentFile = null;
                    return false;
                }

                // enumerate through the list until a valid file is found by the path
                // this can happen because media may always be switching paths.
                do
                {
                    // The bounds check inside the loop is needed because skipping missing files
                    // can run past the end. Reaching the end sets queryCurrentFile to null, which
                    // ends the loop.
                    queryCurrentFile = queryFilesIndex < queryFiles.count ? queryFiles[queryFilesIndex++] : null;

                }
                while (queryCurrentFile != null && !File.Exists(CurrentAudioFileSource));

                if (queryCurrentFile == null)
                {
                    return false;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Points the playlist cursor at every playlist the player knows.
        /// </summary>
        public void QueryMediaPlayerForAudioLists()
        {
            QueryMediaPlayerForAudioLists(null);
        }

        public void QueryMediaPlayerForAudioLists(string name)
        {
            // AllPlaylists is cleared first, so each call fetches the playlists afresh through
            // playlistCollection.getAll. When name is not null, queryPlaylists keeps its earlier
            // list and only the index restarts.
            try
            {
                AllPlaylists = null;

                GettingAudioFiles = true;

                if (name == null || name.Length < 0)
                {
                    // Get all User Playlists
                    if (AllPlaylists == null)
                    {
                        if (mediaplayerclass != null)
                        {
                            if (mediaplayerclass.playlistCollection != null)
                            {
                                AllPlaylists = mediaplayerclass.playlistCollection.getAll();
                            }
                        }
                    }

                    queryPlaylists = AllPlaylists;
                }

                queryPlaylistIndex = 0;
                queryCurrentPlaylist = null;

                GettingAudioFiles = false;
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "Query Media Player For Audio Lists", ex, 0, null, null);
            }
        }

        /// <summary>
        /// Moves to the next playlist that holds at least one item whose MediaType contains "audio"
        /// in any letter case, skipping empty and non-audio playlists, and returns true with it
        /// current. With [Videos (video only), Empty, Mix (one audio track)], the first call
        /// returns true on Mix and the next returns false.
        /// </summary>
        public bool LoadNextAudioPlaylist()
        {
            if (!JalneVan_Impl.IsClosed)
            {
                while (GettingAudioFiles)
                {
                    System.Threading.Thread.Sleep(100);
                }

                if (queryPlaylists == null || queryPlaylistIndex >= queryPlaylists.count)
                {
                    queryCurrentPlaylist = null;
                    return false;
                }

                bool hasFiles = false;

                while (!hasFiles && queryPlaylistIndex < queryPlaylists.count)
                {
                    queryCurrentPlaylist = queryPlaylists.Item(queryPlaylistIndex++);
                    for (int i = 0; (!hasFiles && i < queryCurrentPlaylist.count); i++)
                    {
                        // Upper-casing with the invariant culture lets "audio" and "Audio" both
                        // match.
                        if (queryCurrentPlaylist[i].getItemInfo("MediaType").ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains("AUDIO"))
                        {
                            hasFiles = true;
                        }
                    }
                }

                if (!hasFiles)
                {
                    queryCurrentPlaylist = null;
                }

                return hasFiles;
            }
            return false;
        }

        public object CurrentAudioPlaylistObject
        {
            get { return queryCurrentPlaylist; }
        }

        /// <summary>
        /// Null when no playlist is current, as after LoadNextAudioPlaylist returned false.
        /// </summary>
        public string CurrentAudioPlaylistName
        {
            get
            {
                if (queryCurrentPlaylist != null)
                {
                    return queryCurrentPlaylist.name;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the source URL of each media item of type Playlist whose Title equals
        /// playlistName, in collection order. The array is empty when nothing matches.
        /// </summary>
        public string[] GetAudioPlaylistSourceUrls(string playlistName)
        {
            IWMPPlaylist artistPlaylist =
                  this.mediaCollection.getByAttributeAndMediaType("Title", playlistName, "Playlist");

            String[] songSources = new String[artistPlaylist.count];

            for (int i = 0; i < artistPlaylist.count; i++)
            {
                songSources[i] = artistPlaylist[i].sourceURL;
            }

            return songSources;
        }

        /// <summary>
        /// The URLs are gathered before the name changes, because the lookup goes by the current
        /// title. An empty line is then appended to the file at each URL. The result is
        /// playlist.name as read back from the player.
        /// </summary>
        public string RenameAudioPlaylist(IWMPPlaylist playlist, string newName)
        {
            string[] songSources = GetAudioPlaylistSourceUrls(playlist.name);
            playlist.name = newName;

            // Touch each file of the playlist so the player picks up the change. A file that
            // can't be written is logged, and the rename stands.
            try
            {
                foreach (string source in songSources)
                {
                    // With append true, StreamWriter opens the file, or creates it, at its end,
                    // and WriteLine("") adds only a line break.
                    using (TextWriter writer = new StreamWriter(source, true))
                    {
                        writer.WriteLine("");
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "RenameAudioPlaylist", ex, 0, null, null);
            }
            return playlist.name;
        }

        public object CurrentAudioFileObject
        {
            get { return queryCurrentFile; }
        }

        public string CurrentAudioFileSource
        {
            get
            {
                if (queryCurrentFile != null)
                {
                    return queryCurrentFile.sourceURL;
                }

                return null;
            }
        }

        /// <summary>
        /// Reads one attribute of the current file, or returns null when no file is current.
        /// </summary>
        public string GetCurrentAudioFileInfo(string attribute)
        {

                if (queryCurrentFile != null)
                {
                    return queryCurrentFile.getItemInfo(attribute);
                }

                return null;
            
        }

        /// <summary>
        /// Each read calls SaveAlbumPicture, which may search the internet cache folder and copy a
        /// file whenever the album changes.
        /// </summary>
        public string CurrentAudioFileImage
        {
            get
            {

                if (queryCurrentFile != null)
                {
                    return SaveAlbumPicture(queryCurrentFile);
                }

                return null;

            }
        }


        /// <summary>
        /// Asks the player for "full" media access rights until they are granted, and after that
        /// returns the cached true. A refusal or a thrown request leaves false, so the next call
        /// asks again; a settings object without IWMPSettings2 returns false without asking.
        /// </summary>
        private bool checkMediaPlayerAccess()
        {

            if (!fullMediaPlayerAccess)
            {
                IWMPSettings2 settings2 = mediaplayerclass.settings as IWMPSettings2;
                if (settings2 != null)
                {
                    try
                    {
                        fullMediaPlayerAccess = settings2.requestMediaAccessRights("full");
                    }
                    catch
                    {
                        fullMediaPlayerAccess = false; 
                    }
                }
            }

            return fullMediaPlayerAccess;
            
        }

        private void mediaplayerclass_MediaCollectionChange()
        {
        }

        /// <summary>
        /// Get the picture from the media.
        /// </summary>
        /// <param name="media"></param>
        /// <returns></returns>
        private string SaveAlbumPicture(IWMPMedia media)
        {
            // The cache fields are shared by the workers and the watcher threads, so one thread at
            // a time reads and sets them.
            lock (albumPictureLock)
            {
                // The album key is the release year followed by the album title, so "1999" and
                // "Blue" give "1999Blue". Consecutive tracks from one album get the cached path,
                // or the cached null, without a new search. For a new key the picture is found
                // with FindPicture and copied into a fixed folder under the roaming application
                // data folder. The copy is named after the key with unsafe file name characters
                // replaced, and its path is returned.
                string albumHash = media.getItemInfo("ReleaseDateYear") + media.getItemInfo("Album");
                if (currentAlbumHash == albumHash)
                {
                    return currentAlbumImage;
                }

                currentAlbumHash = albumHash;
                currentAlbumImage = null;
         
                FileInfo file = FindPicture((IWMPMedia3)media);

                if (file != null)
                {
                    // Get Valid File Name
                    string newPath = currentAlbumHash + file.Extension;

                    // For example, the key "2001A/B: C" with extension ".jpg" becomes "2001A_B_
                    // C.jpg".
                    foreach (char c in new char[] { ':', '\\', '/', '*', '?', '"', '<', '>', '|' })
                    {
                        newPath = newPath.Replace(c, '_');
                    }

                    string jalneVanPath =
                         Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                        "\\Evritra\\SimpleTap\\JalneVan";

                    if (!Directory.Exists(jalneVanPath))
                    {
                        Directory.CreateDirectory(jalneVanPath);
                    }

                    string filePath = System.IO.Path.Combine(jalneVanPath, newPath);
                    // An existing copy with that name is kept, so a later album with the same key
                    // reuses the first album's image.
                    if (!File.Exists(filePath))
                    {
                        File.Copy(file.FullName, filePath);
                    }

                    currentAlbumImage = filePath;
                    return filePath;
                }
            
                return null;
            }
        }

        /// <summary>
        /// Find the picture in the media meta tags,  .WMA, .WMV
        /// </summary>
        /// <param name="media"></param>
        /// <returns></returns>
        FileInfo FindPicture(IWMPMedia3 media)
        {

            // Reads the first WM/Picture attribute. The part of its URL after "localhost/" names a
            // cached file, and a "*" is inserted before its last dot, so "cover.jpg" becomes the
            // pattern "cover*.jpg". The internet cache folder is then searched for that pattern.
            // Returns null when the media has no picture, when the URL lacks "localhost/" or an
            // extension, or when reading the attribute fails.
            IWMPMetadataPicture picture = null;
            try
            {
                if (media.getAttributeCountByType("WM/Picture", null) > 0)
                {
                    picture = media.getItemInfoByType("WM/Picture", null, 0) as IWMPMetadataPicture;
                } 
                else 
                {
                    return null;
                }
            }
            catch (ArgumentException)
            {
                return null;
            }
            catch (Exception e)
            {
                // Exceptions other than ArgumentException are swallowed unless
                // ExceptionCheck.IsCritical returns true. A swallowed exception leaves picture
                // null, so the method returns null.
                if (ExceptionCheck.IsCritical(e))
                {
                    throw;
                }
            }
             
            if (picture == null)
            {
                return null;
            }
            string[] pictureSource = picture.URL.Split(new string[] { "localhost/" }, StringSplitOptions.None);
            if (pictureSource.Length < 2)
            {
                return null;
            }
            int dotPosition = pictureSource[1].LastIndexOf('.');
            if (dotPosition == -1)
            {
                return null;
            }

            // FindPictureURL runs outside the try, so an exception from searching the cache
            // folders passes to SaveAlbumPicture's caller.
            return FindPictureURL(pictureSource[1].Insert(dotPosition, "*"), Environment.GetFolderPath(Environment.SpecialFolder.InternetCache));

        }

        /// <summary>
        /// A method to recursively search the directory tree for large artwork.
        /// </summary>
        /// <param name="image"></param>
        /// <param name="startDir"></param>
        /// <returns></returns>
        FileInfo FindPictureURL(string image, string startDir)
        {
            // Searches depth-first: files matching the pattern in startDir come first, then each
            // subdirectory in enumeration order. The first match is returned, or null when there
            // is none. Exceptions from reading a directory are not caught here.
            DirectoryInfo dir = new DirectoryInfo(startDir);

            foreach (FileInfo file in dir.GetFiles(image))
            {
                return file;
            }

            foreach (DirectoryInfo subdir in dir.GetDirectories())
            {
                FileInfo file = FindPictureURL(image, subdir.FullName);
                if (file != null)
                {
                    return file;
                }
            }

            return null;
        }
        #endregion

        #region Internal SimpleTap Code Methods

        #region Event Handling

        /// <summary>
        /// Runs after each width animation. It writes the end width as the column's own value and
        /// removes the animation with BeginAnimation(null), so the column keeps that width and can
        /// be animated again. Then it turns the animation around. Maximizing animates from default
        /// to zero, so here From becomes zero and To becomes default, ready for restore. After a
        /// restore the width is default, so To goes back to zero, and maxButton_Click sets From
        /// again.
        /// </summary>
        private void MaximizeAnimationCompleted(object sender,EventArgs e)
        {
            try             
            {
                if(sourceContentColumn.Width != zeroGridLength)
                {
                    sourceContentColumn.Width = defaultGridLength;
                    sourceContentColumn.BeginAnimation(ColumnDefinition.WidthProperty, null);
                    maximizeAnimation.To = zeroGridLength;
                }
                else
                {
                    sourceContentColumn.Width = zeroGridLength;
                    sourceContentColumn.BeginAnimation(ColumnDefinition.WidthProperty, null);
                    maximizeAnimation.From = zeroGridLength;
                    maximizeAnimation.To = defaultGridLength;            
                }             
                            
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "MaximizeAnimationCompleted", ex, 0, null, null);
            }                   
        }

        /// <summary>
        /// Raises SourceActive at most once until SetSourceActive clears sourceActiveRequest. With
        /// no subscriber nothing is raised and the flag stays false.
        /// </summary>
        private void sendSourceActiveRequest()
        {
            if (!sourceActiveRequest)
            {
                if (SourceActive != null)
                {
                    sourceActiveRequest = true;
                    SourceActive(this, null);
                }
            }
        }

     

        /// <summary>
        /// Selecting a playlist clears the search, resets the All Music label and asks for
        /// activation. The reload then reads the selected playlist through
        /// startBackgroundWorkerGUI. A cleared selection (index -1), such as allmusicButton_Click
        /// sets, does nothing here.
        /// </summary>
        private void listboxPlaylist_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
           
            if (listboxPlaylist.SelectedIndex != -1)
            {

                cf.ClearSearch();
                ((Label)allmusicButton.Content).Foreground = MediaColors.DefaultSelection;
                ((Label)allmusicButton.Content).FontWeight = FontWeights.Normal;
                sendSourceActiveRequest();

                SetMusicPlayerVisibility();
                objJalneVanViewModel.SetMediaPlayerVisibility();
            }

        }

        /// <summary>
        /// ContainerFromElement finds the list item under the pointer, so a double click on empty
        /// space is ignored. Setting launchPlaylist makes workerGUI_Completed play the first item
        /// after the reload.
        /// </summary>
        private void listboxPlaylist_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListBoxItem item =
              (ItemsControl.ContainerFromElement(listboxPlaylist, e.OriginalSource as DependencyObject)) as ListBoxItem;
            if (item != null)
            {

                cf.ClearSearch();
        
                // first click will not show media player,  this does that.
                if (! MusicPlayerControl.IsVisible  && contentstack.IsVisible)
                {
                    MusicPlayerControl.Visibility = Visibility.Visible;
                    contentstack.Visibility = Visibility.Hidden;
                    coverstack.Visibility = Visibility.Visible;
                }
             
                ((Label)allmusicButton.Content).Foreground = MediaColors.DefaultSelection;
                ((Label)allmusicButton.Content).FontWeight = FontWeights.Normal;

                if (sender != null && sender is ListBox && (sender as ListBox).SelectedItem != null)
                {
                    launchPlaylist = true;
                    sendSourceActiveRequest();
                }

                SetMusicPlayerVisibility();
            }
        }

        /// <summary>
        /// Clearing the selection before the request makes the reload run with no playlist, so the
        /// whole audio library is listed.
        /// </summary>
        private void allmusicButton_Click(object sender, RoutedEventArgs e)
        {
            cf.ClearSearch();

            ((Label)allmusicButton.Content).FontWeight = FontWeights.Normal;

            listboxPlaylist.SelectedIndex = -1;

            sendSourceActiveRequest();
            SetMusicPlayerVisibility();
            objJalneVanViewModel.SetMediaPlayerVisibility();
        }

      
        /// <summary>
        /// Switches from the content panel to the player and cover view only when the player is
        /// hidden and the content panel is visible. The element named one is made visible in every
        /// case.
        /// </summary>
        private void SetMusicPlayerVisibility()
        {
            if (!MusicPlayerControl.IsVisible && contentstack.IsVisible)
            {
                MusicPlayerControl.Visibility = Visibility.Visible;
               contentstack.Visibility = Visibility.Hidden;
                coverstack.Visibility = Visibility.Visible;
                two.Visibility = System.Windows.Visibility.Collapsed;
                three.Visibility = System.Windows.Visibility.Collapsed;
            }
            one.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// On Return, an empty box clears the search and any other text becomes the search. When
        /// the source is inactive, the playlist selection is cleared and activation is requested,
        /// so the reload lists the whole library.
        /// </summary>
        private void searchBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                if (searchBox.Text == null || searchBox.Text.Length == 0)
                {
                    cf.ClearSearch();
                }
                else
                {
                    cf.SetSearch(searchBox.Text);
                    //// used in the CoverFlow list because it has many variants on properties.
                    TextBlock labelSelectedTextBlock =
                            (TextBlock)this.MusicPlayerControl.FindName("labelSelectedTextBlock");

                    labelSelectedTextBlock.Text = "";
                    SetMusicPlayerVisibility();
                    objJalneVanViewModel.SetMediaPlayerVisibility();
                }

                if (!sourceActive)
                {          
                    ((Label)allmusicButton.Content).FontWeight = FontWeights.Normal;
                    listboxPlaylist.SelectedIndex = -1;
                    sendSourceActiveRequest();
                }
         
            
            }
        }

        private void Expander_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void Expander_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Stopping first means each Start yields a single tick. The tick opens the rename box on
        /// the selected playlist, found as the first StackPanel inside its item container.
        /// </summary>
        private void PlaylistTimerTick(object sender, EventArgs e)
        {
            newPlaylistTimer.Stop();
            if (listboxPlaylist.SelectedIndex != -1)
            {
                ListBoxItem item = listboxPlaylist.ItemContainerGenerator.ContainerFromIndex(
                    listboxPlaylist.SelectedIndex) as ListBoxItem;

                box_startEditMode(this.FindVisualChild<StackPanel>(item));
            }


        }

        /// <summary>
        /// Dragging over or dropping onto the playlist list only switches to the player view; no
        /// dropped data is read here.
        /// </summary>
        private void listboxPlaylist_DragEnter(object sender, DragEventArgs e)
        {
            SetMusicPlayerVisibility();
            objJalneVanViewModel.SetMediaPlayerVisibility();
        }

        private void listboxPlaylist_Drop(object sender, DragEventArgs e)
        {
            SetMusicPlayerVisibility();
            objJalneVanViewModel.SetMediaPlayerVisibility();
        }




        /// <summary>
        /// Opens the shell dialog for managing the Music library folders with localized title and
        /// text, then reloads the view and shows the player.
        /// </summary>
        private void libraryButton_Click(object sender, RoutedEventArgs e)
        {
            ShellLibrary.ShowManageLibraryUI(
                              KnownFolders.MusicLibrary, IntPtr.Zero,
                              objCultureInformation.RetrieveCultureInfo("WindowTitle"), objCultureInformation.RetrieveCultureInfo("WindowMessage"), false);


            SetSourceActive(true);
            SetMusicPlayerVisibility();
            objJalneVanViewModel.SetMediaPlayerVisibility();
        }
        #endregion
       
        #region Visual Tree Helpers
        /// <summary>
        /// Find List Box parent
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private static ListBoxItem FindOwningListBoxItem(object obj)
        {
            // Walks up the visual tree from obj, obj included, to the nearest ListBoxItem, and
            // returns null at the root. A null obj gives null; any other obj must be a
            // DependencyObject, or the cast throws.
            DependencyObject i = (DependencyObject)obj;
            ListBoxItem list = i as ListBoxItem;
            while (i != null && list == null)
            {
                i = VisualTreeHelper.GetParent(i);

                if (i != null)
                {
                    list = i as ListBoxItem;
                }

            }

            return list;
        }

        /// <summary>
        /// Find Parent Stack panel
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private static StackPanel FindOwningStackPanel(object obj)
        {
            // Same walk as FindOwningListBoxItem, stopping at the nearest StackPanel. The edit
            // handlers use it to find the panel that holds a playlist's TextBlock and TextBox.
            DependencyObject i = (DependencyObject)obj;
            StackPanel panel = i as StackPanel;
            while (i != null && panel == null)
            {
                i = VisualTreeHelper.GetParent(i);

                if (i != null)
                {
                    panel = i as StackPanel;
                }

            }

            return panel;
        }



        /// <summary>
        /// Find Visual Child
        /// </summary>
        /// <typeparam name="ChildItem"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public ChildItem FindVisualChild<ChildItem>(object value)
where ChildItem : DependencyObject
        {
            // Searches depth-first below value, value not included. Each child is checked, and if
            // it is not a ChildItem its own subtree is searched before the next sibling. Returns
            // the first match, or null when nothing matches or value is null.
            DependencyObject depObject = (DependencyObject)value;

            // Search immediate children
            for (int i = 0; depObject != null &&
                            i < VisualTreeHelper.GetChildrenCount(depObject); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(depObject, i);

                ChildItem typedChild = default(ChildItem);

                if (child != null)
                {
                    typedChild = child as ChildItem;
                }

                if (typedChild == null)
                {
                    ChildItem childOfChild = FindVisualChild<ChildItem>(child);

                    if (childOfChild != null)
                    {
                        return childOfChild;
                    }
                }
                else
                {
                    return typedChild;
                }
            }
            return default(ChildItem);
        }

        #endregion

        /// <summary>
        /// The preview runs before the list box changes its selection, so lbi.IsSelected here means
        /// the click is on a playlist that was already selected. Only then does the following
        /// MouseLeftButtonDown start renaming, so a first click selects and a second click edits.
        /// </summary>
        private void TextBlock_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            editTextBlock = false;

            if (!MusicPlayerControl.IsVisible && contentstack.IsVisible)
            {
                MusicPlayerControl.Visibility = Visibility.Visible;
                contentstack.Visibility = Visibility.Hidden;
                coverstack.Visibility = Visibility.Visible;
            }
                TextBlock block = sender as TextBlock;
                if (block != null)
                {
                  
                  ListBoxItem lbi = FindOwningListBoxItem(sender);
                    if (lbi != null && lbi.IsSelected)
                    {
                        editTextBlock = true;
                        
                    }


                  

                }

            }

        /// <summary>
        /// Consumes the flag and opens the rename box in the owning StackPanel. Marking the event
        /// handled keeps the click from bubbling further.
        /// </summary>
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (editTextBlock)
            {

               
                editTextBlock = false;
                if (box_startEditMode(FindOwningStackPanel(sender)))
                {
                    e.Handled = true;
                }
                objJalneVanViewModel.SetMediaPlayerVisibility();

            }  

        }

        /// <summary>
        /// Return ends editing through box_LostFocus, just as a loss of focus does.
        /// </summary>
        private void box_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                box_LostFocus(sender, null);
            }
            objJalneVanViewModel.SetMediaPlayerVisibility();
        }

        private void box_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb != null)
            {
                // Unsubscribing first means that a Return, followed later by the box's real loss
                // of focus, ends editing only once.
                tb.LostFocus -= new RoutedEventHandler(box_LostFocus);
                box_endEditMode(FindOwningStackPanel(sender));
            }
        }

        /// <summary>
        /// Expects the panel's first child to be the playlist's TextBlock. It hides that block,
        /// adds a TextBox with the same text and colours as the panel's next child (which
        /// box_endEditMode reads at index 1), and focuses it. Returns false when there is no panel
        /// or no TextBlock at index 0.
        /// </summary>
        private bool box_startEditMode(StackPanel panel)
        {
            if (panel != null)
            {
                TextBlock block = panel.Children[0] as TextBlock;
                if (block != null)
                {
                    TextBox box = new TextBox();
                    box.Text = block.Text;
                    box.Background = block.Background;
                    box.Foreground = block.Foreground;
                    box.LostFocus += new RoutedEventHandler(box_LostFocus);
                    box.KeyUp += new KeyEventHandler(box_KeyUp);
                    block.Visibility = Visibility.Hidden;
                    panel.Children.Add(box);
                    box.Focus();

                    return true;
                }
            }

            return false;

        }

        /// <summary>
        /// Reads the TextBox at index 1 and the PlaylistData of the owning list item. A
        /// PlaylistData without a player playlist gets a new one under the typed name if the player
        /// grants full access; an existing playlist is renamed through RenameAudioPlaylist. The
        /// resulting name goes to both the data and the TextBlock, which is shown again as the
        /// TextBox is removed.
        /// </summary>
        private bool box_endEditMode(StackPanel panel)
        {
            if (panel != null)
            {
                TextBox box = panel.Children[1] as TextBox;
                ListBoxItem list = FindOwningListBoxItem(panel);

                if (list != null && box != null)
                {
                    TextBlock block = panel.Children[0] as TextBlock;
                    PlaylistData data = list.DataContext as PlaylistData;

                    if (block != null && data != null)
                    {

                        string name = data.Name;
                        WMPLib.IWMPPlaylist wmItem = data.Data as WMPLib.IWMPPlaylist;

                        // When access is refused, the name still changes in the list but data.Data
                        // stays null, so the next edit tries to create the playlist again.
                        if (wmItem == null)
                        {
                            name = box.Text;

                            if (mediaplayerclass != null && mediaplayerclass.playlistCollection != null)
                            {

                                if (checkMediaPlayerAccess())
                                {
                                    data.Data = mediaplayerclass.playlistCollection.newPlaylist(name);
                                }
                               
                            }
                        }
                        else
                        {
                            name = RenameAudioPlaylist(wmItem, box.Text);
                        }

                        data.Name = block.Text = name;


                        block.Visibility = Visibility.Visible;
                        panel.Children.Remove(box);

                        return true;
                    }

                }

            }
            return false;
        }


        /// <summary>
        /// F2 on a selected playlist opens its rename box, as PlaylistTimerTick does. Every key
        /// also switches to the player view.
        /// </summary>
        private void listboxPlaylist_KeyUp(object sender, KeyEventArgs e)
        {

            if (e.Key == Key.F2 && listboxPlaylist.SelectedIndex != -1)
            {
                cf.ClearSearch();

                ListBoxItem item =
                    listboxPlaylist.ItemContainerGenerator.ContainerFromIndex(listboxPlaylist.SelectedIndex) as ListBoxItem;

                box_startEditMode(this.FindVisualChild<StackPanel>(item));
                e.Handled = true;
            }

            SetMusicPlayerVisibility();
            objJalneVanViewModel.SetMediaPlayerVisibility();
        }

        /// <summary>
        /// Text equal to the placeholder, compared in invariant lower case, counts as no search and
        /// sets an empty one; other text becomes the search. When the source is inactive, the
        /// selection is cleared and activation is requested, as in searchBox_KeyUp.
        /// </summary>
        private void btnGo_Click(object sender, RoutedEventArgs e)
        {
            if (searchBox.Text == null || searchBox.Text.Length == 0)
            {
                cf.ClearSearch();
            }
            else
            {
                if (searchBox.Text.ToLower(System.Globalization.CultureInfo.InvariantCulture) == objCultureInformation.RetrieveCultureInfo("RoundedLabel").ToLower(System.Globalization.CultureInfo.InvariantCulture))
                    cf.SetSearch("");
                else
                {
                    cf.SetSearch(searchBox.Text);
                    // used in the CoverFlow list because it has many variants on properties.
                    TextBlock labelSelectedTextBlock =
                        (TextBlock)this.MusicPlayerControl.FindName("labelSelectedTextBlock");

                    labelSelectedTextBlock.Text = "";
                }
                SetMusicPlayerVisibility();
                objJalneVanViewModel.SetMediaPlayerVisibility();
            }

            if (!sourceActive)
            {
                ((Label)allmusicButton.Content).FontWeight = FontWeights.Normal;
                listboxPlaylist.SelectedIndex = -1;
                sendSourceActiveRequest();
            }
        }

         #region Windows Events
        /// <summary>
        /// Handles this control's own SourceActive event, subscribed in JalneVan_Loaded, and turns
        /// the request into a reload.
        /// </summary>
        void MainWindow_SourceActive(object sender, EventArgs e)
        {
            try
            {
                SetSourceActive(true);
              
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "MainWindow_SourceActive", ex, 0, null, null);
            }
        }

        /// <summary>
        /// Shows AppStarting while a reload runs. Null clears the local cursor, so the inherited
        /// one shows again.
        /// </summary>
        void MainWindow_SourceWorking(object sender, SourceWorkingEventArgs e)
        {
            try
            {
                if (e.IsBusy)
                {
                    this.Cursor = System.Windows.Input.Cursors.AppStarting;
                }
                else
                {
                    this.Cursor = null;
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "MainWindow_SourceWorking", ex, 0, null, null);
            }
        }

        /// <summary>
        /// Clicks inside the cover flow focus it and are marked handled, so they go no further.
        /// </summary>
        private void window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (this.CoverListView.IsMouseInsideCoverFlow(e))
                {
                    this.CoverListView.SetFocusOnCoverFlow();
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "window_MouseDown", ex, 0, null, null);
            }
        }

        #endregion Window Events

        #region ButtonEvents


        bool isMaximized = false;
        /// <summary>
        /// Created on the first maximize and reused; MaximizeAnimationCompleted swaps its From and
        /// To after every run.
        /// </summary>
        GridLengthAnimation maximizeAnimation = null;
        GridLength defaultGridLength;
        GridLength zeroGridLength = new GridLength(0);

        /// <summary>
        /// Maximizing saves the column's current width as the restore width, animates it to zero
        /// over 250 ms and switches the list to gallery view. Restoring plays the same animation,
        /// which MaximizeAnimationCompleted has turned around, and returns to list view. A button
        /// showing its hover image keeps a hover image for the new state, since the pointer is
        /// still over it.
        /// </summary>
        private void maxButton_Click(object sender,RoutedEventArgs e)
        {
            try
            {
                CultureInformation cultureInformation = new CultureInformation();
                if (isMaximized)
                {
                    isMaximized = false;
                    isGalleryView = false;
                    maxButtonImage1.ToolTip = cultureInformation.RetrieveCultureInfo("JalneVanUIMaxTooltip"); 
                   

                    sourceContentColumn.BeginAnimation(ColumnDefinition.WidthProperty, maximizeAnimation);
                    this.CoverListView.RestoreListView();

                    if(maxButtonImage1.Source == RestoreHover)
                    {
                         maxButtonImage1.Source = MaxHover;
                    }
                    else
                    {
                         maxButtonImage1.Source = MaxAct;
                    }

                    if (galleryButtonImage.Source == GalleryHover)
                    {
                        galleryButtonImage.Source = ListHover;
                    }
                    else
                    {
                        galleryButtonImage.Source = ListAct;
                    }

                    var temp = MusicPlayerControl.MediaElement;
                    temp.Width = 700;
                    temp.Height = 700;
                    
                    
                }
                else
                {
                    isMaximized = true;
                    if (maximizeAnimation == null)
                    {
                        maximizeAnimation = new GridLengthAnimation();
                        maximizeAnimation.To = zeroGridLength;
                        maximizeAnimation.Duration = TimeSpan.FromMilliseconds(250);

                        maximizeAnimation.Completed += new EventHandler(MaximizeAnimationCompleted);

                    }
                    // The width must be read before the animation starts;
                    // MaximizeAnimationCompleted later writes it back as the column's value.
                    defaultGridLength = sourceContentColumn.Width;
                    maximizeAnimation.From = defaultGridLength;

                    sourceContentColumn.BeginAnimation(ColumnDefinition.WidthProperty, maximizeAnimation);
                    isGalleryView = true;
                    this.CoverListView.MaximizeListView();


                    if (maxButtonImage1.Source == MaxHover )
                    {
                        maxButtonImage1.Source = RestoreHover;
                    }
                    else
                    {
                        maxButtonImage1.Source = RestoreAct;
                    }

                    if (galleryButtonImage.Source == ListHover)
                    {
                        galleryButtonImage.Source = GalleryHover;
                    }
                    else
                    {
                        galleryButtonImage.Source = GalleryAct;
                    }

                    maxButtonImage1.ToolTip = cultureInformation.RetrieveCultureInfo("MinimizeView");
                    
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "maxButton_Click", ex, 0, null, null);
            }
        }

        bool isGalleryView = false;

        /// <summary>
        /// Switches between gallery and list view without touching the column. maxButton_Click sets
        /// isGalleryView too, so the two buttons share this state.
        /// </summary>
        private void galleryButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //if gallery view is true.
                if (isGalleryView)
                {
                    isGalleryView = false;
                    this.CoverListView.RestoreListView();
                    if (galleryButtonImage.Source == GalleryHover)
                    {
                        galleryButtonImage.Source = ListHover;
                    }
                    else
                    {
                        galleryButtonImage.Source = ListAct;
                    }
                }
                else 
                {
                    isGalleryView = true;
                    this.CoverListView.MaximizeListView();
                    if (galleryButtonImage.Source == ListHover)
                    {
                        galleryButtonImage.Source = GalleryHover;
                    }
                    else
                    {
                        galleryButtonImage.Source = GalleryAct;
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "galleryButton_Click", ex, 0, null, null);
            }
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
        /// Shows the hover image for the current state, and galleryButton_MouseLeave puts the
        /// active one back. Both toggle handlers check for these hover images so the hover look
        /// survives a click.
        /// </summary>
        private void galleryButton_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                setCursorToHand_MouseEnter(sender, e);

                if (isGalleryView)
                {                    
                    galleryButtonImage.Source = GalleryHover;
                }
                else
                {
                    galleryButtonImage.Source = ListHover;
                }  
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "galleryButton_MouseEnter", ex, 0, null, null);
            }
        }

        private void galleryButton_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                setCursorToNormal_MouseLeave(sender, e);
                if (isGalleryView)
                {
                    galleryButtonImage.Source = GalleryAct;
                }
                else
                {
                    galleryButtonImage.Source = ListAct;
                }  
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "galleryButton_MouseLeave", ex, 0, null, null);
            }
        }

        /// <summary>
        /// Same pattern for the max button: Restore images while maximized, Max images otherwise.
        /// </summary>
        private void maxButton_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                setCursorToHand_MouseEnter(sender, e);

                if (isMaximized)
                {
                    maxButtonImage1.Source = RestoreHover;
                }
                else
                {
                    maxButtonImage1.Source = MaxHover;
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "maxButton_MouseEnter", ex, 0, null, null);
            }
        }

        private void maxButton_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                setCursorToNormal_MouseLeave(sender, e);
                if (isMaximized)
                {
                    maxButtonImage1.Source = RestoreAct;
                }
                else
                {
                    maxButtonImage1.Source = MaxAct;
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "maxButton_MouseLeave", ex, 0, null, null);
            }
        }
        #endregion ButtonEvents

        #region Mouse Hover Events for Buttons

        private void libraryButton_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }
        private void libraryButton_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        #endregion Mouse Hover Events for Buttons

        #endregion Internal SimpleTap Code Methods

        /// <summary>
        /// Clicking the box while it shows the placeholder empties it for typing.
        /// </summary>
        private void searchBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (searchBox.Text.ToLower(System.Globalization.CultureInfo.InvariantCulture) == objCultureInformation.RetrieveCultureInfo("RoundedLabel").ToLower(System.Globalization.CultureInfo.InvariantCulture) )
                searchBox.Text = "";
        }

        /// <summary>
        /// An empty box gets the placeholder back when focus leaves. Both this preview handler and
        /// the LostFocus handler do this.
        /// </summary>
        private void searchBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (searchBox.Text == string.Empty)
                searchBox.Text = objCultureInformation.RetrieveCultureInfo("RoundedLabel");
        }

        private void searchBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (searchBox.Text == string.Empty)
                searchBox.Text = objCultureInformation.RetrieveCultureInfo("RoundedLabel");
        }
    }
}
