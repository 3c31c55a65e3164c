// Stand-in for the Windows Media Player interop assembly (Interop.WMPLib): Windows Media Player
// can't be had here, so WindowsMediaPlayer keeps an in-memory library of the media added to it
// and of its playlists, with the members that the tile calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WMPLib
{
    /// <summary>
    /// A media item of the library.
    /// </summary>
    public interface IWMPMedia
    {
        string sourceURL { get; }

        string getItemInfo(string attribute);
    }

    /// <summary>
    /// A media item whose attributes can be read by type.
    /// </summary>
    public interface IWMPMedia3 : IWMPMedia
    {
        int getAttributeCountByType(string attribute, string language);

        object getItemInfoByType(string attribute, string language, int index);
    }

    /// <summary>
    /// A picture held in a media item's tags.
    /// </summary>
    public interface IWMPMetadataPicture
    {
        string URL { get; }
    }

    /// <summary>
    /// A named, ordered list of media items.
    /// </summary>
    public interface IWMPPlaylist
    {
        string name { get; set; }

        int count { get; }

        IWMPMedia this[int index] { get; }
    }

    /// <summary>
    /// A list of playlists.
    /// </summary>
    public interface IWMPPlaylistArray
    {
        int count { get; }

        IWMPPlaylist Item(int index);
    }

    /// <summary>
    /// The library's media items.
    /// </summary>
    public interface IWMPMediaCollection2
    {
        IWMPMedia add(string url);

        IWMPPlaylist getByAttribute(string attribute, string value);

        IWMPPlaylist getByAttributeAndMediaType(string attribute, string value, string mediaType);

        void remove(IWMPMedia item, bool deleteFile);
    }

    /// <summary>
    /// The library's playlists.
    /// </summary>
    public interface IWMPPlaylistCollection
    {
        IWMPPlaylistArray getAll();

        IWMPPlaylist newPlaylist(string name);
    }

    /// <summary>
    /// The player's settings.
    /// </summary>
    public interface IWMPSettings2
    {
        bool requestMediaAccessRights(string desiredAccess);
    }

    /// <summary>
    /// The player, with its media library, its playlists and its settings.
    /// </summary>
    public class WindowsMediaPlayer : IWMPMediaCollection2, IWMPPlaylistCollection, IWMPSettings2
    {
        private const string StrSourceUrl = "SourceURL";
        private const string StrMediaType = "MediaType";
        private static readonly List<Media> s_media = new List<Media>();
        private static readonly List<Playlist> s_playlists = new List<Playlist>();

        public IWMPMediaCollection2 mediaCollection
        {
            get { return this; }
        }

        public IWMPPlaylistCollection playlistCollection
        {
            get { return this; }
        }

        public IWMPSettings2 settings
        {
            get { return this; }
        }

        /// <summary>
        /// Adds a file to the library, or returns the item that already holds it: an .mp3 file is
        /// audio, titled by its file name.
        /// </summary>
        public IWMPMedia add(string url)
        {
            lock (s_media)
            {
                Media media = s_media.FirstOrDefault(m => string.Equals(m.sourceURL, url, StringComparison.OrdinalIgnoreCase));
                if (media == null)
                {
                    media = new Media();
                    media.Attributes[StrSourceUrl] = url;
                    media.Attributes[StrMediaType] = string.Equals(Path.GetExtension(url), ".mp3", StringComparison.OrdinalIgnoreCase) ? "audio" : "other";
                    media.Attributes["Title"] = Path.GetFileNameWithoutExtension(url);
                    s_media.Add(media);
                }
                return media;
            }
        }

        public IWMPPlaylist getByAttribute(string attribute, string value)
        {
            return Query(attribute, value, null);
        }

        public IWMPPlaylist getByAttributeAndMediaType(string attribute, string value, string mediaType)
        {
            return Query(attribute, value, mediaType);
        }

        public void remove(IWMPMedia item, bool deleteFile)
        {
            lock (s_media)
            {
                s_media.Remove(item as Media);
            }
            if (deleteFile)
            {
                File.Delete(item.sourceURL);
            }
        }

        public IWMPPlaylistArray getAll()
        {
            lock (s_playlists)
            {
                return new PlaylistArray(s_playlists.ToArray());
            }
        }

        public IWMPPlaylist newPlaylist(string name)
        {
            Playlist playlist = new Playlist(name, new List<IWMPMedia>());
            lock (s_playlists)
            {
                s_playlists.Add(playlist);
            }
            return playlist;
        }

        /// <summary>
        /// Grants the access asked for: this library belongs to the user who runs it.
        /// </summary>
        public bool requestMediaAccessRights(string desiredAccess)
        {
            return true;
        }

        /// <summary>
        /// Returns the items whose attribute holds the value, and whose media type is the one
        /// given, if one is; values are compared without regard to case.
        /// </summary>
        private static IWMPPlaylist Query(string attribute, string value, string mediaType)
        {
            lock (s_media)
            {
                return new Playlist(value, s_media.Where(m => string.Equals(m.getItemInfo(attribute), value, StringComparison.OrdinalIgnoreCase)
                    && (mediaType == null || string.Equals(m.getItemInfo(StrMediaType), mediaType, StringComparison.OrdinalIgnoreCase)))
                    .Cast<IWMPMedia>().ToList());
            }
        }

        private class Media : IWMPMedia3
        {
            public readonly Dictionary<string, string> Attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            public string sourceURL
            {
                get { return getItemInfo(StrSourceUrl); }
            }

            public string getItemInfo(string attribute)
            {
                string value;
                return Attributes.TryGetValue(attribute, out value) ? value : string.Empty;
            }

            public int getAttributeCountByType(string attribute, string language)
            {
                return Attributes.ContainsKey(attribute) ? 1 : 0;
            }

            public object getItemInfoByType(string attribute, string language, int index)
            {
                return index == 0 ? getItemInfo(attribute) : null;
            }
        }

        private class Playlist : IWMPPlaylist
        {
            private readonly List<IWMPMedia> m_items;

            public Playlist(string name, List<IWMPMedia> items)
            {
                this.name = name;
                m_items = items;
            }

            public string name { get; set; }

            public int count
            {
                get { return m_items.Count; }
            }

            public IWMPMedia this[int index]
            {
                get { return index >= 0 && index < m_items.Count ? m_items[index] : null; }
            }
        }

        private class PlaylistArray : IWMPPlaylistArray
        {
            private readonly Playlist[] m_playlists;

            public PlaylistArray(Playlist[] playlists)
            {
                m_playlists = playlists;
            }

            public int count
            {
                get { return m_playlists.Length; }
            }

            public IWMPPlaylist Item(int index)
            {
                return m_playlists[index];
            }
        }
    }
}
