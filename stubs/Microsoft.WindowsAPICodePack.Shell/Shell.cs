// Stand-in for the Windows shell libraries (Microsoft.WindowsAPICodePack.Shell), which can't be had
// here: the Music library holds the user's Music folder, and its manage dialog only lists it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Microsoft.WindowsAPICodePack.Shell
{
    /// <summary>
    /// A folder of the file system.
    /// </summary>
    public class ShellFileSystemFolder
    {
        internal ShellFileSystemFolder(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }

    /// <summary>
    /// A shell library, and the folders that it holds.
    /// </summary>
    public class KnownFolder
    {
        internal KnownFolder(params string[] paths)
        {
            Paths = paths;
        }

        internal string[] Paths { get; private set; }
    }

    /// <summary>
    /// The shell's known libraries.
    /// </summary>
    public static class KnownFolders
    {
        public static KnownFolder MusicLibrary
        {
            get { return new KnownFolder(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic)); }
        }
    }

    /// <summary>
    /// The folders of a loaded library.
    /// </summary>
    public class ShellLibrary : IEnumerable<ShellFileSystemFolder>, IDisposable
    {
        private readonly List<ShellFileSystemFolder> m_folders;

        private ShellLibrary(KnownFolder library)
        {
            m_folders = library.Paths.Where(path => !string.IsNullOrEmpty(path)).Select(path => new ShellFileSystemFolder(path)).ToList();
        }

        public static ShellLibrary Load(KnownFolder library, bool isReadOnly)
        {
            return new ShellLibrary(library);
        }

        /// <summary>
        /// Shows the library's folders; the shell's dialog that edits them is not rebuilt.
        /// </summary>
        public static void ShowManageLibraryUI(KnownFolder library, IntPtr owner, string title, string instruction, bool allowAllLocations)
        {
            MessageBox.Show(instruction + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, library.Paths), title);
        }

        /// <summary>
        /// Releases the library; the stand-in holds nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        public IEnumerator<ShellFileSystemFolder> GetEnumerator()
        {
            return m_folders.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
