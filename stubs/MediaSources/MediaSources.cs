// Stand-in for the maker's MediaSources library, which can't be had here: the media source and
// list view contracts, the media record and the event arguments that the tile uses.
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace MediaSources
{
    /// <summary>
    /// Kind of a media file.
    /// </summary>
    public enum MediaType
    {
        Audio
    }

    /// <summary>
    /// A source of media that a player lists; sources are ordered by Rank.
    /// </summary>
    public interface IMediaSource
    {
        int Rank { get; }
    }

    /// <summary>
    /// The source that a media add-on loads from its folder.
    /// </summary>
    public class Source : IMediaSource
    {
        /// <summary>
        /// Gets the rank of this source.
        /// </summary>
        public int Rank
        {
            get { return 0; }
        }
    }

    /// <summary>
    /// A view that lists media items in columns, filters them and launches one.
    /// </summary>
    public interface IMediaListView
    {
        bool CurrentViewIsPlaylist { get; set; }

        void ClearAllItems();

        void RemoveAllColumns();

        void AddPlayButtonColumnToView(int width, bool flag);

        void AddColumnToView(string name, int width);

        void AddItemToView(MediaData data);

        void SetSearch(string text);

        void ClearSearch();

        void LaunchItem(int index);

        void UpdateIndexes();
    }

    /// <summary>
    /// One media file with its tags.
    /// </summary>
    public class MediaData
    {
        public object Owner { get; set; }

        public MediaType FileType { get; set; }

        public string File { get; set; }

        public string Title { get; set; }

        public string Artist { get; set; }

        public string Album { get; set; }

        public string Genre { get; set; }

        public string ImageFile { get; set; }

        public object Data { get; set; }

        public int Track { get; set; }
    }

    /// <summary>
    /// Arguments of a media file that was added.
    /// </summary>
    public class MediaAddedEventArgs : EventArgs
    {
        public string FileName { get; set; }
    }

    /// <summary>
    /// Arguments telling whether a source is busy.
    /// </summary>
    public class SourceWorkingEventArgs : EventArgs
    {
        public bool IsBusy { get; set; }
    }

    /// <summary>
    /// Arguments of a request to show or hide a source's content.
    /// </summary>
    public class ShowContentEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A search box that holds its hint label.
    /// </summary>
    public class RoundedTextBox : TextBox
    {
        private readonly Label m_roundedLabel = new Label();

        /// <summary>
        /// Gets the hint label of the box.
        /// </summary>
        public Label RoundedLabel
        {
            get { return m_roundedLabel; }
        }
    }

    /// <summary>
    /// Colours shared by the media controls.
    /// </summary>
    public static class MediaColors
    {
        /// <summary>
        /// Foreground of an entry that is not selected.
        /// </summary>
        public static readonly Brush DefaultSelection = Brushes.Gray;
    }
}
