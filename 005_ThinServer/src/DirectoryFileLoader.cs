/*
 * Exposes a folder on disk as a FileLoader and acts as its own publisher, so the copy in isolated
 * storage can be kept between starts. GetReleaseVersion combines the file count with the newest
 * write time, so adding, removing or touching a file changes the version. Virtual paths are
 * relative to the full folder path and use '/'.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;

namespace ThinServer
{
    /// <summary>
    /// Loads the files of a folder (invariant name "Directory", args: the folder path).
    /// The copy is kept while no file of the folder changes.
    /// </summary>
    public class DirectoryFileLoader : FileLoader, IFilePublisher
    {
        private readonly string _directory;

        public DirectoryFileLoader(string directory)
        {
            // A full path keeps the prefix length used in GetAllFileVirtualPaths in step with the
            // paths Directory.GetFiles returns.
            this._directory = Path.GetFullPath(directory);
        }

        public override IFilePublisher Publisher
        {
            get { return this; }
        }

        public bool CanRelease
        {
            get { return true; }
        }

        public string GetReleaseVersion()
        {
            var files = Directory.GetFiles(this._directory, "*", SearchOption.AllDirectories);
            // An empty folder gives "0:0"; 3 files whose newest has ticks T give "3:T".
            long ticks = files.Length == 0 ? 0 : files.Max(a => File.GetLastWriteTimeUtc(a).Ticks);
            return files.Length + ":" + ticks;
        }

        public override IsolatedStorageFile GetStore()
        {
            // Uses the per-user store of the assembly instead of the base class's null.
            return IsolatedStorageFile.GetUserStoreForAssembly();
        }

        public override IEnumerable<string> GetAllFileVirtualPaths()
        {
            // For example, C:\site\css\a.css under C:\site becomes "css/a.css".
            return Directory.GetFiles(this._directory, "*", SearchOption.AllDirectories)
                .Select(a => a.Substring(this._directory.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/'));
        }

        public override Stream GetFileStream(string virtualPath)
        {
            return File.OpenRead(Path.Combine(this._directory, virtualPath));
        }
    }
}
