// Stand-in for the SimpleTap launcher's add-on contracts (Evritra.SimpleTap.AddOns), which can't
// be had here: only the members that the tile implements or calls.
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Evritra.SimpleTap.AddOns
{
    /// <summary>
    /// Where the launcher puts the tile's UI.
    /// </summary>
    public enum Container
    {
        Auto
    }

    /// <summary>
    /// Where the launcher places the tile's UI in its container.
    /// </summary>
    public enum Position
    {
        Auto
    }

    /// <summary>
    /// Arguments of the ClosingUI event.
    /// </summary>
    public class ClosingUIEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets whether the launcher closes its main window too, not only the tile.
        /// </summary>
        public bool CloseMainWindow { get; set; }
    }

    /// <summary>
    /// Handles a tile's request to close its UI.
    /// </summary>
    public delegate void ClosingUIEventHandler(object sender, ClosingUIEventArgs args);

    /// <summary>
    /// The launcher, as an add-on sees it.
    /// </summary>
    public interface IAddOnHost
    {
        /// <summary>
        /// Raised when the launcher's main window is shown.
        /// </summary>
        event EventHandler MainWindowShown;

        /// <summary>
        /// Raised when the launcher's main window is hidden.
        /// </summary>
        event EventHandler MainWindowHidden;
    }

    /// <summary>
    /// An add-on that the launcher initializes with its string table and uninitializes on exit.
    /// </summary>
    public interface IAddOnInit
    {
        bool Initialize(IAddOnHost host, StringDictionary stringTable);

        void Uninitialize();
    }

    /// <summary>
    /// A tile whose UI the launcher shows, adjusts and hides.
    /// </summary>
    public interface IPluggableTile
    {
        event ClosingUIEventHandler ClosingUI;

        Control ShowUI(Rect canvasRect, Rect tileRect);

        void HideUI();

        void AdjustUI(Rect tileRect, Rect tileUIRect);

        Container UIContainer { get; }

        Position UIPosition { get; }

        Brush UIFill { get; }

        Brush UIStroke { get; }

        double UIStrokeThickness { get; }

        object TileContent { get; }

        bool IsApplicable { get; }
    }
}
