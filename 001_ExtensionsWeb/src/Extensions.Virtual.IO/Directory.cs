/*
 * Stores a virtual directory tree as rows in IVirtualEntities.VirtualDirectories, with files in
 * VirtualFiles, and answers directory queries from those rows. Every public method first passes
 * its path through FormatDirectoryPath, so lookups and stored DirectoryPath values share one
 * app-relative, slash-terminated form. CreateDirectory checks both the physical disk, through the
 * current request's Server.MapPath, and the stored rows. Delete removes only stored rows, children
 * before parents.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.IO;
using Extensions.Data;
using Extensions.Virtual;

namespace Extensions.Virtual.IO
{
    public class Directory
    {
        /// <summary>
        /// Needs an active HTTP request, because HttpContext.Current is read on every access.
        /// </summary>
        static HttpServerUtility Server
        {
            get
            {
                return HttpContext.Current.Server;
            }
        }

        /// <summary>
        /// Makes the path app-relative and slash-terminated, e.g. "/app/images" under application
        /// root "/app" becomes "~/images/". A path already in that form comes back unchanged, so
        /// formatting twice is harmless.
        /// </summary>
        static string FormatDirectoryPath(string virtualPath)
        {
            virtualPath = VirtualPathUtility.ToAppRelative(virtualPath);
            if (!virtualPath.EndsWith("/"))
            {
                virtualPath += "/";
            }
            return virtualPath;
        }

        public static bool Exists(string path, IVirtualEntities entities)
        {
            path = FormatDirectoryPath(path);
            var query = from a in entities.VirtualDirectories
                        where a.DirectoryPath == path
                        select a.DirectoryPath;
            return (query.Count() == 0 ? false : true);
        }

        public static DateTime GetCreationTime(string path, IVirtualEntities entities)
        {
            path = FormatDirectoryPath(path);
            var query = from a in entities.VirtualDirectories
                        where a.DirectoryPath == path
                        select a.CreationTime;
            // With no matching row, FirstOrDefault returns default(DateTime), which is
            // DateTime.MinValue, instead of throwing.
            return query.FirstOrDefault();
        }

        public static DateTime GetLastWriteTime(string path, IVirtualEntities entities)
        {
            path = FormatDirectoryPath(path);
            var query = from a in entities.VirtualDirectories
                        where a.DirectoryPath == path
                        select a.LastWriteTime;
            return query.FirstOrDefault();
        }

        public static string[] GetDirectories(string path, IVirtualEntities entities)
        {
            path = FormatDirectoryPath(path);
            // The store query matches every deeper path by a case-insensitive prefix and excludes
            // path itself, e.g. for "~/a/" it returns both "~/a/b/" and "~/a/b/c/".
            var query = from a in entities.VirtualDirectories
                        where (a.DirectoryPath != path) && (a.DirectoryPath.ToLower().StartsWith(path.ToLower()))
                        select new VirtualDirectoryWithParent() { DirectoryPath = a.DirectoryPath };
            // This filter runs in memory after ToList and keeps only entries whose ParentPath
            // equals path exactly.
            var result = from a in query.ToList()
                         where a.ParentPath == path
                         select a.DirectoryPath;
            return result.ToArray();
        }

        public static string[] GetFiles(string path, IVirtualEntities entities)
        {
            path = FormatDirectoryPath(path);
            var query = from a in entities.VirtualFiles
                        where a.DirectoryPath == path
                        select a.DirectoryPath + a.Name + a.Extension;
            return query.ToArray();
        }

        public static string GetParent(string path)
        {
            path = FormatDirectoryPath(path);
            return VirtualDirectoryWithParent.GetParent(path);
        }

        public static void CreateDirectory(string path, IVirtualEntities entities)
        {
            path = FormatDirectoryPath(path);
            // Does nothing if the directory already exists on disk or as a row, so repeated calls
            // add no duplicate rows.
            if (!System.IO.Directory.Exists(Server.MapPath(path)) && !Exists(path, entities))
            {
                string parentPath = GetParent(path);
                if (Exists(parentPath, entities) || System.IO.Directory.Exists(Server.MapPath(parentPath)))
                {
                    var vDir = VirtualEntitiesUtility.CreateVirtualDirectory();
                    vDir.DirectoryPath = path;
                    vDir.CreationTime = DateTime.Now;
                    vDir.LastWriteTime = DateTime.Now;
                    entities.VirtualDirectories.AddObject(vDir);
                    entities.SaveChanges();
                }
                else
                {
                    // Creates the missing parent first, then repeats the call for path, which now
                    // finds its parent and inserts the row. This climbs up one level for each
                    // missing ancestor.
                    CreateDirectory(parentPath, entities);
                    CreateDirectory(path, entities);
                }
            }
        }

        public static void Delete(string path, IVirtualEntities entities)
        {
            path = FormatDirectoryPath(path);
            if (Exists(path, entities))
            {
                DeleteRecursive(path, entities);
            }
        }

        /// <summary>
        /// Works depth first: the rows returned by GetDirectories are deleted before the
        /// directory's own row, and each deletion is saved separately.
        /// </summary>
        static void DeleteRecursive(string path, IVirtualEntities entities)
        {
            foreach (var dir in GetDirectories(path, entities))
            {
                DeleteRecursive(dir, entities);
            }
            var virtualDir = (from a in entities.VirtualDirectories
                              where a.DirectoryPath == path
                              select a).First();
            entities.VirtualDirectories.DeleteObject(virtualDir);
            entities.SaveChanges();
        }
    }
}
