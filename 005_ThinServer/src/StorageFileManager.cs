/*
 * Serves files through StorageFileManager, whose isolated-storage implementation mirrors all files
 * of a FileLoader into an IsolatedStorageFile. CopyAllFiles fills the store, the read methods
 * serve from it, and Dispose closes it. A marker file holding the publisher's release version lets
 * a later CopyAllFiles skip the copy when the version is unchanged. Without a releasable
 * publisher, Dispose wipes the store instead. Paths under App_Data/ are kept by both the copy and
 * every wipe.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Text;
using ThinServer.Common;

namespace ThinServer
{
    internal abstract class StorageFileManager : IDisposable
    {
        public abstract bool FileExists(string path);
        public abstract bool DirectoryExists(string path);
        public abstract Stream OpenFile(string path);
        public abstract string[] GetFileNames(string path);
        public abstract string[] GetDirectoryNames(string path);
        public abstract string PhysicalDir { get; }
        public abstract DateTime GetLastWriteTime(string path);

        /// <summary>
        /// Managers not backed by isolated storage keep these defaults: no store, no copy step and
        /// nothing to release.
        /// </summary>
        public virtual IsolatedStorageFile IsolatedStorageFile { get { return null; } }
        public virtual void CopyAllFiles() { }
        public virtual void Dispose() { }
    }

    internal class IsolatedStorageFileManager : StorageFileManager
    {
        public override string PhysicalDir { get { return GetFullPath(""); } }
        public override IsolatedStorageFile IsolatedStorageFile { get { return _isolatedStorageFile; } }

        /// <summary>
        /// Marker file at the store root holding the release version written by Dispose.
        /// </summary>
        private const string publish = "filePublisher.config";

        private FileLoader _fileLoader;
        private IsolatedStorageFile _isolatedStorageFile;
        private MethodInfo _method;

        public IsolatedStorageFileManager(FileLoader fileLoader)
        {
            this._fileLoader = fileLoader;
            this._isolatedStorageFile = _fileLoader.GetStore();

            if (_isolatedStorageFile == null)
            {
                // A null store from the loader falls back to the machine-scoped store for this
                // assembly.
                this._isolatedStorageFile = IsolatedStorageFile.GetMachineStoreForAssembly();
            }

            // Non-public method looked up by reflection; it is null when the runtime has no such
            // method, and GetFullPath then takes the other branch.
            _method = typeof(IsolatedStorageFile).GetMethod("GetFullPath", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(string) }, null);
        }

        private string GetFullPath(string path)
        {
            if (_method == null) return Path.Combine((string)typeof(IsolatedStorageFile).GetProperty("Root", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this._isolatedStorageFile), path); // Mono has Root, not GetFullPath
            return (string)_method.Invoke(this._isolatedStorageFile, new object[] { path });
        }

        /// <summary>
        /// Copy all files into isolated storage
        /// </summary>
        public override void CopyAllFiles()
        {
            if (this._fileLoader.Publisher != null && this._fileLoader.Publisher.CanRelease)
            {
                // A matching marker means the store already holds this release, so nothing is
                // copied. A different one wipes the store, marker included, so Dispose writes the
                // new version.
                if (this._isolatedStorageFile.FileExists(publish))
                {
                    string version;

                    using (Stream versionStream = this.OpenFile(publish))
                    {
                        version = Encoding.UTF8.GetString(versionStream.ToArray());
                    }

                    if (version.Equals(this._fileLoader.Publisher.GetReleaseVersion(), StringComparison.OrdinalIgnoreCase))
                    {
                        return;
                    }

                    this.DeleteAllFiles(string.Empty);
                }
            }

            string dir;
            foreach (string virtualPath in this._fileLoader.GetAllFileVirtualPaths())
            {
                dir = Path.GetDirectoryName(virtualPath);
                if (dir != string.Empty && !this._isolatedStorageFile.DirectoryExists(dir))
                {
                    this._isolatedStorageFile.CreateDirectory(dir);
                }

                // Existing App_Data files in the store are never overwritten by the loader's copy.
                if (virtualPath.StartsWith("App_Data/", StringComparison.OrdinalIgnoreCase)
                    && this._isolatedStorageFile.FileExists(virtualPath))
                {
                    continue;
                }

                using (Stream fileStream = this._fileLoader.GetFileStream(virtualPath))
                {
                    // Any older copy is deleted before CreateFile, and the loader's stream is
                    // passed to Fill for the new file.
                    if (this._isolatedStorageFile.FileExists(virtualPath))
                    {
                        this._isolatedStorageFile.DeleteFile(virtualPath);
                    }

                    using (IsolatedStorageFileStream isoStream = this._isolatedStorageFile.CreateFile(virtualPath))
                    {
                        isoStream.Fill(fileStream);
                    }
                }
            }
        }

        public override bool FileExists(string path)
        {
            return this._isolatedStorageFile.FileExists(path);
        }

        public override bool DirectoryExists(string path)
        {
            return this._isolatedStorageFile.DirectoryExists(path);
        }

        public override Stream OpenFile(string path)
        {
            return this._isolatedStorageFile.OpenFile(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        public override string[] GetFileNames(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return this._isolatedStorageFile.GetFileNames();
            }
            else
            {
                return this._isolatedStorageFile.GetFileNames(path.Trim("/".ToCharArray()) + "/*");
            }
        }

        public override string[] GetDirectoryNames(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return this._isolatedStorageFile.GetDirectoryNames();
            }
            else
            {
                return this._isolatedStorageFile.GetDirectoryNames(path.Trim("/".ToCharArray()) + "/*");
            }
        }

        public override DateTime GetLastWriteTime(string path)
        {
            return this._isolatedStorageFile.GetLastWriteTime(path).DateTime;
        }

        /// <summary>
        /// All files in sub dir and current dir was deleted
        /// </summary>
        private void DeleteAllFiles(string path)
        {
            // path is "" for the root or ends with "/"; a subtree under App_Data/ is skipped
            // whole.
            if (!path.StartsWith("App_Data/", StringComparison.OrdinalIgnoreCase))
            {
                foreach (string directoryName in this.GetDirectoryNames(path))
                {
                    // Subdirectories are emptied first, because DeleteDirectory only removes empty
                    // directories.
                    this.DeleteAllFiles(path == string.Empty ? directoryName + "/" : path + directoryName + "/");
                }

                foreach (string fileName in this.GetFileNames(path))
                {
                    try
                    {
                        // Failures on single files are ignored so the rest of the tree is still
                        // removed.
                        this._isolatedStorageFile.DeleteFile(path + fileName);
                    }
                    catch
                    {
                    }
                }

                // The root itself is never deleted, only its contents.
                if (path != string.Empty)
                {
                    try
                    {
                        this._isolatedStorageFile.DeleteDirectory(path);
                    }
                    catch
                    {
                    }
                }
            }
        }

        public override void Dispose()
        {
            if (this._fileLoader.Publisher != null && this._fileLoader.Publisher.CanRelease)
            {
                // An existing marker is left alone; it changes only when CopyAllFiles finds a
                // mismatch and wipes it.
                if (!this._isolatedStorageFile.FileExists(publish))
                {
                    using (IsolatedStorageFileStream fs = this._isolatedStorageFile.CreateFile(publish))
                    {
                        byte[] buffers = Encoding.UTF8.GetBytes(this._fileLoader.Publisher.GetReleaseVersion());
                        fs.Write(buffers, 0, buffers.Length);
                    }
                }
            }
            else
            {
                // Without a releasable publisher nothing is cached between runs: everything
                // outside App_Data is deleted.
                this.DeleteAllFiles(string.Empty);
            }

            // The store is disposed last, after the marker write or wipe that still needs it.
            this._isolatedStorageFile.Dispose();
        }
    }
}
