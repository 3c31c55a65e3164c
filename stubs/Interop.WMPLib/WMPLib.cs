// Stand-in for the Windows Media Player interop assembly (Interop.WMPLib): Windows Media Player
// can't be had here, so WindowsMediaPlayer keeps an in-memory library of the media added to it,
// whose tags TagLibSharp reads, and of its playlists, read from the .wpl files of the Music
// folder, with the members that the tile calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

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
        private const string StrTitle = "Title";
        private const string StrPicture = "WM/Picture";
        private const string StrPlaylistPattern = "*.wpl";
        private const string StrTitlePath = "smil/head/title";
        private const string StrMediaPath = "smil/body/seq/media";
        private static readonly List<Media> s_media = new List<Media>();
        private static readonly List<Playlist> s_playlists = new List<Playlist>();
        private static bool s_playlistsRead;

        /// <summary>
        /// Creates the player; the first one reads the playlists of the user's Music folder.
        /// </summary>
        public WindowsMediaPlayer()
        {
            lock (s_playlists)
            {
                if (!s_playlistsRead)
                {
                    s_playlistsRead = true;
                    ReadPlaylists(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic));
                }
            }
        }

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
        /// Adds a file to the library, or returns the item that already holds it, with its tags read
        /// again: an .mp3 file is audio, titled by its file name where its tags give no title.
        /// </summary>
        public IWMPMedia add(string url)
        {
            Dictionary<string, string> attributes = ReadTags(url);
            lock (s_media)
            {
                Media media = s_media.FirstOrDefault(m => string.Equals(m.sourceURL, url, StringComparison.OrdinalIgnoreCase));
                if (media == null)
                {
                    media = new Media();
                    s_media.Add(media);
                }
                media.Attributes = attributes;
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
        /// Reads a file's attributes: its tags, and its embedded picture, whose copy is written into
        /// the internet cache folder and named by its URL after localhost/. A file whose tags can't
        /// be read keeps its file name as title.
        /// </summary>
        private static Dictionary<string, string> ReadTags(string url)
        {
            Dictionary<string, string> attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            attributes[StrSourceUrl] = url;
            attributes[StrMediaType] = string.Equals(Path.GetExtension(url), ".mp3", StringComparison.OrdinalIgnoreCase) ? "audio" : "other";
            attributes[StrTitle] = Path.GetFileNameWithoutExtension(url);
            try
            {
                using (TagLib.File file = TagLib.File.Create(url))
                {
                    TagLib.Tag tag = file.Tag;
                    if (!string.IsNullOrEmpty(tag.Title))
                    {
                        attributes[StrTitle] = tag.Title;
                    }
                    attributes["Artist"] = tag.FirstPerformer ?? string.Empty;
                    attributes["Album"] = tag.Album ?? string.Empty;
                    attributes["Genre"] = tag.FirstGenre ?? string.Empty;
                    attributes["OriginalIndex"] = tag.Track > 0 ? tag.Track.ToString(CultureInfo.InvariantCulture) : string.Empty;
                    attributes["ReleaseDateYear"] = tag.Year > 0 ? tag.Year.ToString(CultureInfo.InvariantCulture) : string.Empty;
                    if (tag.Pictures.Length > 0)
                    {
                        TagLib.IPicture picture = tag.Pictures[0];
                        string name = "WMP" + picture.Data.Checksum.ToString("X8", CultureInfo.InvariantCulture)
                            + (picture.MimeType == "image/png" ? ".png" : ".jpg");
                        string cache = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache);
                        string copy = Path.Combine(cache, name);
                        Directory.CreateDirectory(cache);
                        if (!File.Exists(copy))
                        {
                            File.WriteAllBytes(copy, picture.Data.Data);
                        }
                        attributes[StrPicture] = "http://localhost/" + name;
                    }
                }
            }
            catch (Exception)
            {
                // The file is listed by its file name, as the player lists a file it can't read.
            }
            return attributes;
        }

        /// <summary>
        /// Reads the playlist files of the folder and below: each one's title is its name, and the
        /// files that its media elements name, absolute or relative to its folder, join the library.
        /// </summary>
        private void ReadPlaylists(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(folder, StrPlaylistPattern, SearchOption.AllDirectories))
            {
                try
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(file);
                    XmlNode title = document.SelectSingleNode(StrTitlePath);
                    List<IWMPMedia> items = new List<IWMPMedia>();
                    foreach (XmlElement media in document.SelectNodes(StrMediaPath))
                    {
                        items.Add(add(Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), media.GetAttribute("src")))));
                    }
                    s_playlists.Add(new Playlist(title == null ? Path.GetFileNameWithoutExtension(file) : title.InnerText, items, file));
                }
                catch (Exception)
                {
                    // A file that can't be read as a playlist is passed over.
                }
            }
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
            public Dictionary<string, string> Attributes;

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

            /// <summary>
            /// Gives the picture for WM/Picture, and the attribute's text for the others.
            /// </summary>
            public object getItemInfoByType(string attribute, string language, int index)
            {
                if (index != 0)
                {
                    return null;
                }
                return string.Equals(attribute, StrPicture, StringComparison.OrdinalIgnoreCase) ? new MetadataPicture(getItemInfo(attribute)) : (object)getItemInfo(attribute);
            }
        }

        private class MetadataPicture : IWMPMetadataPicture
        {
            public MetadataPicture(string url)
            {
                URL = url;
            }

            public string URL { get; private set; }
        }

        private class Playlist : IWMPPlaylist
        {
            private readonly List<IWMPMedia> m_items;
            private readonly string m_file;
            private string m_name;

            public Playlist(string name, List<IWMPMedia> items, string file = null)
            {
                m_name = name;
                m_items = items;
                m_file = file;
            }

            /// <summary>
            /// Gets or sets the name; a playlist read from a file keeps it there as its title.
            /// </summary>
            public string name
            {
                get
                {
                    return m_name;
                }
                set
                {
                    m_name = value;
                    if (m_file != null)
                    {
                        XmlDocument document = new XmlDocument();
                        document.Load(m_file);
                        XmlNode title = document.SelectSingleNode(StrTitlePath);
                        if (title != null)
                        {
                            title.InnerText = value;
                            document.Save(m_file);
                        }
                    }
                }
            }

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
