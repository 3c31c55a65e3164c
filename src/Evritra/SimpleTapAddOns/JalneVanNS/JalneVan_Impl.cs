using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Evritra.SimpleTap.AddOns;
using Evritra.TVT.Core.Logging;
using Evritra.SimpleTapAddOns.JalneVanNS.Model;
using Evritra.SimpleTapAddOns.JalneVanNS.ViewModel;

namespace Evritra.SimpleTapAddOns.JalneVanNS
{
    /// <summary>
    /// Tile add-on that the launcher initializes, shows, hides and uninitializes through the
    /// IPluggableTile and IAddOnInit members below.
    /// </summary>
    public class JalneVan_Impl : IPluggableTile, IAddOnInit
    {
        #region STATIC_VARIABLES
        const string StrWmpPlayer = "wmplayer";
        const string StrCountryCodes = "CountryCodes";
        const string StrMediaPlayerDirectoryPath = "MediaPlayerDirectoryPath";
        const string StrWpl = ".wpl";
        #endregion
        #region EVENTS
        /// <summary>
        /// Invoked when closing UI
        /// Change UI or data to slow the closing process
        /// </summary>
        public event ClosingUIEventHandler ClosingUI;
        #endregion
        
        /// <summary>
        /// Holds the culture information.
        /// </summary>
        private readonly CultureInformation m_CultureInformation = new CultureInformation();

        #region VARIABLE DECLARATIONS

        /// <summary>
        /// Holds the Jalnevan windows intializations
        /// </summary>
        static JalneVan_UI m_JalneVan;

        /// <summary>
        /// Holds the instance of Main ViewModel.
        /// </summary>
        private JalneVanViewModel mainViewModel = null;

        /// <summary>
        /// IAddOnHost
        /// </summary>
        private IAddOnHost m_host;

        /// <summary>
        /// Gets or sets the TileInfoCollection.
        /// </summary>
        /// <value>The TileInfoCollection.</value>
        public static StringDictionary TileInfoCollection;

        /// <summary>
        /// Checks for North America Region.
        /// </summary>
        public static bool IsNorthAmericaRegion;
        #endregion
        /// <summary>
        /// Gets a value indicating whether this instance is closed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is closed; otherwise, <c>false</c>.
        /// </value>
        public static bool IsClosed;

        #region INITIALIZE
        /// <summary>
        /// Initialize and hooks to main window events.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="stringTable">The string table.</param>
        /// <returns>true if successful</returns>
        public bool Initialize(IAddOnHost host, System.Collections.Specialized.StringDictionary stringTable)
        {
            try
            {
                // TileInfoCollection refers to the host's string table. Keys such as
                // MediaPlayerDirectoryPath are read from it later.
                TileInfoCollection = stringTable;
                m_host = host;
                m_host.MainWindowShown += OnMainWindowShown;
                m_host.MainWindowHidden += OnMainWindowHidden;
            }
            catch (Exception exp)
            {
                CLog.writeException(exp.Message, exp.TargetSite.ToString(), exp);
            }
            // Returns true even when hooking the host events threw; the failure is only logged.
            return true;
        }

        /// <summary>
        /// Uninitializes this instance.
        /// </summary>
        public void Uninitialize()
        {
            try
            {
                if (m_host != null)
                {
                    // The handlers are detached before the playlist is removed, so an exception
                    // there cannot leave them attached.
                    m_host.MainWindowShown -= OnMainWindowShown;
                    m_host.MainWindowHidden -= OnMainWindowHidden;
                    RemoveLastPlayedPlaylist();
                }
            }
            catch (Exception exp)
            {
                CLog.writeException(exp.Message, exp.TargetSite.ToString(), exp);
            }
        }
        #endregion
        #region REMOVE PLAYLIST
        /// <summary>
        /// To remove the last played playlist.
        /// </summary>
        /// 
        private void RemoveLastPlayedPlaylist()
        {
            // Needs at least one subdirectory under LocalApplicationData. With none,
            // directories[0] throws and the exception reaches the caller's catch.
            string[] directories = Directory.GetDirectories(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            string mediaPlayerFilePath = directories[0].Substring(0, directories[0].LastIndexOf("\\"));
            // The configured value is appended with no separator, so it must begin with a
            // backslash.
            mediaPlayerFilePath = mediaPlayerFilePath + TileInfoCollection[StrMediaPlayerDirectoryPath];
            if (Directory.Exists(mediaPlayerFilePath))
            {
                string[] files = Directory.GetFiles(mediaPlayerFilePath);
                try
                {
                    foreach (string filePath in files)
                    {
                        // Contains matches ".wpl" anywhere in the full path, not just the
                        // extension. The break means at most one matching file is deleted per
                        // call.
                        if (filePath.Contains(StrWpl))
                        {
                            File.Delete(filePath);
                            break;
                        }
                    }
                }
                catch (Exception exceptionString)
                {
                    CLog.writeException(exceptionString.Message, exceptionString.TargetSite.ToString(), exceptionString);
                }
            }
        }
        #endregion
        #region SHOW UI

        /// <summary>
        /// Initializes UI.
        /// </summary>
        /// <param name="canvasRect">The canvas rect.</param>
        /// <param name="tileRect">The tile rect.</param>
        /// <returns>
        /// User control Jalnevan
        /// </returns>
        public System.Windows.Controls.Control ShowUI(System.Windows.Rect canvasRect, System.Windows.Rect tileRect)
        {
            try
            {
                // The comparison uses three-letter ISO codes, so the CountryCodes entry must be a
                // comma-separated list without spaces, such as "USA,CAN".
                string regName = RegionInfo.CurrentRegion.ThreeLetterISORegionName;
                string[] countryCodes = m_CultureInformation.RetrieveCultureInfo(StrCountryCodes).Split(',');
                foreach (string code in countryCodes)
                {
                    if (regName == code)
                    {
                        // The flag is static and is only ever set to true here, so once matched it
                        // stays true for the rest of the process.
                        IsNorthAmericaRegion = true;
                        break;
                    }
                }
                // Cleared before the UI is built, so DisposeList and HideUI can mark the tile
                // closed again later.
                IsClosed = false;
                m_JalneVan = new JalneVan_UI();
                mainViewModel = new JalneVanViewModel();
                mainViewModel.InitialisePanelView();
                m_JalneVan.DataContext = mainViewModel;
            }
            catch (Exception exp)
            {
                CLog.writeException(exp.Message, exp.TargetSite.ToString(), exp);
            }
            // If construction throws, this returns whatever m_JalneVan already held, which may be
            // null or a previous instance.
            return m_JalneVan;
        }
        #endregion
        #region UI PROPERTIES
        /// <summary>
        /// Gets the UI container.
        /// </summary>
        /// <value>The UI container.</value>
        public Container UIContainer
        {
            get
            {
                return Container.Auto;
            }
        }

        /// <summary>
        /// Gets the UI position.
        /// </summary>
        /// <value>The UI position.</value>
        public Position UIPosition
        {
            get
            {
                return Position.Auto;
            }
        }

        /// <summary>
        ///   Gets the fill brush.
        /// </summary>
        /// <value>The background fill color brush.</value>
        public System.Windows.Media.Brush UIFill
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        ///   Gets the stroke brush.
        /// </summary>
        /// <value>The background stroke color brush.</value>
        public System.Windows.Media.Brush UIStroke
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        ///   Gets the stroke thickness.
        /// </summary>
        /// <value>The background stroke thickness.</value>
        public double UIStrokeThickness
        {
            get { return Double.NaN; }
        }
        #endregion
        #region ADJUSTUI
        /// <summary>
        /// Adjusts the UI.
        /// </summary>
        /// <param name="tileRect">The tile rect.</param>
        /// <param name="tileUIRect">The tile UI rect.</param>
        public void AdjustUI(System.Windows.Rect tileRect, System.Windows.Rect tileUIRect)
        {
            // No Implementation
        }
        #endregion
        #region CLOSEUI
        /// <summary>
        /// Hides UI.
        /// </summary>
        public void HideUI()
        {
            try
            {
                RemoveLastPlayedPlaylist();
                // Must run before DisposeList, which nulls m_JalneVan. The field is already null
                // when the host hid the main window or the tile asked to close before this call.
                if (m_JalneVan != null)
                {
                    m_JalneVan.Dispose();
                }
                DisposeList();
                IsClosed = true;
                Process[] processes = Process.GetProcesses();
                // Only the first process whose lower-cased name equals "wmplayer" is ended; any
                // other instances keep running.
                Process p = processes.Where(p1 => p1.ProcessName.ToLower() == StrWmpPlayer).FirstOrDefault();
                if (p != null)
                    p.Kill();
            }
            catch (Exception exp)
            {
                CLog.writeException(exp.Message, exp.TargetSite.ToString(), exp);
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// To clear the collection.
        /// </summary>
        public void DisposeList()
        {
            try
            {
                // The field is only dropped here and not disposed; disposing happens in HideUI.
                if (m_JalneVan != null)
                {
                    m_JalneVan = null;
                }
                if (mainViewModel != null)
                {
                    // The lists are cleared and the view model released only when ProvidersList is
                    // non-empty. Otherwise mainViewModel is kept as it is.
                    if (mainViewModel.ProvidersList.Count > 0)
                    {
                        mainViewModel.ProvidersList.Clear();
                        mainViewModel.PanelList.Clear();
                        // TempProvidersList is static, so clearing it affects every holder of that
                        // list, not just this view model.
                        AggregateTileBaseViewModel.TempProvidersList.Clear();
                        mainViewModel = null;
                    }
                }
            }
            catch (Exception exception)
            {
                CLog.writeException(exception.Message, exception.TargetSite.ToString(), exception);
            }
        }
        #endregion

        #region Mainwindow events
        /// <summary>
        /// Called when the main window is shown.
        /// </summary>
        /// <param name="sender">Event sender object</param>
        /// <param name="args">Event arguments</param>
        private void OnMainWindowShown(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// To clear the collection on mainwindow hided.
        /// </summary>
        /// <param name="sender">Event sender object</param>
        /// <param name="args">Event arguments</param>
        private void OnMainWindowHidden(object sender, EventArgs args)
        {
            try
            {
                DisposeList();
            }
            catch (Exception exp)
            {
                CLog.writeException(exp.Message, exp.TargetSite.ToString(), exp);
            }
        }
        #endregion
        #region EVENTS
        /// <summary>
        /// Fires the closing UI.
        /// </summary>
        /// <param name="args">Closing UIEvent Arguments</param>
        protected void OnClosingUI(ClosingUIEventArgs args)
        {
            try
            {
                // DisposeList runs before the event is raised, so handlers already see the cleared
                // lists.
                DisposeList();
                if (ClosingUI != null)
                    ClosingUI(this, args);
            }
            catch (Exception exp)
            {
                CLog.writeException(exp.Message, exp.TargetSite.ToString(), exp);
            }
        }

        /// <summary>
        /// Called when [mouse up close].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        void OnMouseUpClose(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ClosingUIEventArgs args = new ClosingUIEventArgs();
                // Asks the host to close only the tile, not the main window.
                args.CloseMainWindow = false;
                OnClosingUI(args);
            }
            catch (Exception exp)
            {
                CLog.writeException(exp.Message, exp.TargetSite.ToString(), exp);
            }
        }

        #endregion
        /// <summary>
        /// Gets the tile content.
        /// </summary>
        /// <value>The tile content.</value>
        public Object TileContent
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the music UI.
        /// </summary>
        /// <value>The music UI.</value>
        public UserControl JalneVanUC
        {
            get { return m_JalneVan; }
        }

        public bool IsApplicable
        {
            get { return true; }
        }
    }
}
