// Stand-in for the SimpleTap launcher, which can't be had here: a window that does the launcher's
// part for the JalneVan tile and no more. It initializes the tile with the string table of its
// App.config, shows the tile's UI, closes it when the window is hidden and shows a new one when
// the window is shown again, telling the tile of each, and hides and uninitializes it when the
// window closes.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Windows;
using Evritra.SimpleTap.AddOns;
using Evritra.SimpleTapAddOns.JalneVanNS;

namespace SimpleTapHost
{
    /// <summary>
    /// The launcher's main window, holding the tile's UI.
    /// </summary>
    public class HostWindow : Window, IAddOnHost
    {
        private readonly JalneVan_Impl m_tile = new JalneVan_Impl();
        private Rect m_area;
        private bool m_shown;

        public event EventHandler MainWindowShown;

        public event EventHandler MainWindowHidden;

        /// <summary>
        /// Initializes the tile and puts its UI into the window.
        /// </summary>
        public HostWindow()
        {
            Title = "SimpleTap";
            Width = 1024;
            Height = 700;
            StringDictionary stringTable = new StringDictionary();
            foreach (string key in ConfigurationManager.AppSettings.AllKeys)
            {
                stringTable[key] = ConfigurationManager.AppSettings[key];
            }
            m_tile.Initialize(this, stringTable);
            m_tile.ClosingUI += (sender, args) =>
            {
                CloseTile();
                if (args.CloseMainWindow)
                {
                    Close();
                }
            };
            IsVisibleChanged += (sender, e) => UpdateShown();
            StateChanged += (sender, e) => UpdateShown();
            Closed += (sender, e) =>
            {
                CloseTile();
                m_tile.Uninitialize();
            };
            m_area = new Rect(0, 0, Width, Height);
            Content = m_tile.ShowUI(m_area, m_area);
        }

        /// <summary>
        /// Hides the tile's UI and takes it out of the window, once.
        /// </summary>
        private void CloseTile()
        {
            if (Content != null)
            {
                m_tile.HideUI();
                Content = null;
            }
        }

        /// <summary>
        /// When the window is minimised or hidden, closes the tile and raises MainWindowHidden; when
        /// it comes back into view, shows a new UI of the tile and raises MainWindowShown.
        /// </summary>
        private void UpdateShown()
        {
            bool shown = IsVisible && WindowState != WindowState.Minimized;
            if (shown != m_shown)
            {
                m_shown = shown;
                if (!shown)
                {
                    CloseTile();
                }
                else if (Content == null)
                {
                    Content = m_tile.ShowUI(m_area, m_area);
                }
                EventHandler handler = shown ? MainWindowShown : MainWindowHidden;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        [STAThread]
        public static void Main()
        {
            new Application().Run(new HostWindow());
        }
    }
}
