using System;

namespace Extensions.Virtual
{
    /// <summary>A directory stored in <see cref="Extensions.Data.IVirtualEntities"/>; DirectoryPath is app relative and ends with "/".</summary>
    public class VirtualDirectory
    {
        public string DirectoryPath { get; set; }

        public DateTime CreationTime { get; set; }

        public DateTime LastWriteTime { get; set; }
    }

    /// <summary>A file stored in <see cref="Extensions.Data.IVirtualEntities"/>.</summary>
    public class VirtualFile
    {
        public string DirectoryPath { get; set; }

        public string Name { get; set; }

        public string Extension { get; set; }
    }

    /// <summary>A directory path with the path of its parent directory.</summary>
    public class VirtualDirectoryWithParent
    {
        public string DirectoryPath { get; set; }

        public string ParentPath
        {
            get { return GetParent(DirectoryPath); }
        }

        /// <summary>"~/a/b/" gives "~/a/"; the root gives itself.</summary>
        public static string GetParent(string path)
        {
            // Trailing slashes are trimmed first so the search finds the slash before the last
            // segment. "~/a/b/" trims to "~/a/b", the slash is at 3, and Remove(4) gives "~/a/".
            string trimmed = path.TrimEnd('/');
            int index = trimmed.LastIndexOf('/');
            // A path with no slash at all, such as "~/", is returned unchanged.
            return index < 0 ? path : trimmed.Remove(index + 1);
        }
    }

    public static class VirtualEntitiesUtility
    {
        public static VirtualDirectory CreateVirtualDirectory()
        {
            return new VirtualDirectory();
        }
    }
}
