using System;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates
{
    /// <summary>
    /// Facilitates the use of <see cref="TemplatePackageDataAdapter"/>.<see cref="TemplatePackageDataAdapter.LockPackage"/> and <see cref="TemplatePackageDataAdapter.ReleasePackage"/> in a using block.
    /// </summary>
    public class PackageLock : IDisposable
    {
        private readonly DataAccessContext _context;
        private readonly Guid _packageId;
        private readonly Guid _tenantId;

        /// <summary>
        /// Initializes an instance of <see cref="PackageLock"/>.
        /// </summary>
        public PackageLock(Guid packageId, Guid tenantId, DataAccessContext context)
        {
            _context = context;
            _packageId = packageId;
            _tenantId = tenantId;

            var dataAdapter = DataAdapterFactory.Instance.GetPackageDataAdapter(_tenantId);
            // The lock is taken in the constructor, so a using block holds it for its whole body;
            // if LockPackage throws, no instance exists and Dispose never releases.
            dataAdapter.LockPackage(_packageId, _context);
        }

        /// <summary>
        /// Releases the package on dispose.
        /// </summary>
        public void Dispose()
        {
            var dataAdapter = DataAdapterFactory.Instance.GetPackageDataAdapter(_tenantId);
            // Releases through the same tenant and context used to lock, so the context must still
            // be open when the using block ends.
            dataAdapter.ReleasePackage(_packageId, _context);
        }
    }
}
