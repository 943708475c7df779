using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;

namespace ThinServer
{
    /// <summary>
    /// Loads the files of a site that is served from a copy in isolated storage.
    /// Subclasses named XxxFileLoader are found as invariant name "Xxx"; others are named in the thinServer config section.
    /// </summary>
    public abstract class FileLoader
    {
        /// <summary>
        /// Tells whether the copy in isolated storage can be kept for the next start, and its version.
        /// Null: the copy is deleted when the site is disposed.
        /// </summary>
        public virtual IFilePublisher Publisher
        {
            get { return null; }
        }

        /// <summary>
        /// The isolated storage the files are copied into (null: the machine store of ThinServer).
        /// </summary>
        public virtual IsolatedStorageFile GetStore()
        {
            return null;
        }

        /// <summary>
        /// Relative paths ('/' separated) of every file of the site.
        /// </summary>
        public abstract IEnumerable<string> GetAllFileVirtualPaths();

        /// <summary>
        /// Open one file of the site for reading.
        /// </summary>
        public abstract Stream GetFileStream(string virtualPath);
    }

    /// <summary>
    /// Release information of a FileLoader's files.
    /// </summary>
    public interface IFilePublisher
    {
        /// <summary>
        /// DirectoryFileLoader always answers true.
        /// </summary>
        bool CanRelease { get; }
        /// <summary>
        /// DirectoryFileLoader's version changes when its file count or newest write time changes,
        /// so a changed file invalidates the stored copy.
        /// </summary>
        string GetReleaseVersion();
    }
}
