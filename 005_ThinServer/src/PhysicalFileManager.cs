/*
 * Maps site paths onto a folder on disk and answers storage queries with plain file-system calls.
 * Every path goes through GetFullPath, which refuses paths that resolve outside the folder.
 */
using System;
using System.IO;
using System.Linq;

namespace ThinServer
{
    /// <summary>
    /// Serves the files of a folder where they are.
    /// </summary>
    internal class PhysicalFileManager : StorageFileManager
    {
        private readonly string _physicalDir;

        public override string PhysicalDir { get { return this._physicalDir; } }

        public PhysicalFileManager(string physicalDir)
        {
            // The folder is made absolute once, and a missing folder fails here rather than at the
            // first request.
            this._physicalDir = Path.GetFullPath(physicalDir);
            if (!Directory.Exists(this._physicalDir))
            {
                throw new DirectoryNotFoundException(this._physicalDir);
            }
        }

        /// <summary>
        /// Map a relative '/' path into the folder; null when it leaves the folder.
        /// </summary>
        private string GetFullPath(string path)
        {
            string fullPath = Path.GetFullPath(Path.Combine(this._physicalDir, path.TrimStart('/')));
            string root = this._physicalDir.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFullPath resolves "..", so the prefix test on the folder plus a separator catches
            // escapes: with folder C:\site, "../x" becomes C:\x and gives null, and C:\site2 is
            // refused too. Appending a separator to fullPath lets the folder itself (path "")
            // pass; the comparison is case-sensitive.
            return (fullPath + Path.DirectorySeparatorChar).StartsWith(root, StringComparison.Ordinal) ? fullPath : null;
        }

        public override bool FileExists(string path)
        {
            string fullPath = this.GetFullPath(path);
            return fullPath != null && File.Exists(fullPath);
        }

        public override bool DirectoryExists(string path)
        {
            string fullPath = this.GetFullPath(path);
            return fullPath != null && Directory.Exists(fullPath);
        }

        public override Stream OpenFile(string path)
        {
            // FileShare.ReadWrite lets a file be served while another process has it open for
            // writing.
            return new FileStream(this.GetFullPath(path), FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }

        public override string[] GetFileNames(string path)
        {
            return Directory.GetFiles(this.GetFullPath(path)).Select(Path.GetFileName).ToArray();
        }

        public override string[] GetDirectoryNames(string path)
        {
            return Directory.GetDirectories(this.GetFullPath(path)).Select(Path.GetFileName).ToArray();
        }

        public override DateTime GetLastWriteTime(string path)
        {
            return File.GetLastWriteTime(this.GetFullPath(path));
        }
    }
}
