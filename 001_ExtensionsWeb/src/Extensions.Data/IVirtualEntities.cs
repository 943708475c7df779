using System.Data.Objects;
using Extensions.Virtual;

namespace Extensions.Data
{
    /// <summary>The object context that stores the virtual directories and files of a site.</summary>
    public interface IVirtualEntities
    {
        IObjectSet<VirtualDirectory> VirtualDirectories { get; }

        IObjectSet<VirtualFile> VirtualFiles { get; }

        /// <summary>
        /// Persists changes made through both object sets.
        /// </summary>
        int SaveChanges();
    }
}
