using System;

namespace Fennorix.BusinessLayer.Messages.Interfaces
{
    /// <summary>
    /// A guest request about a package of a tenant, such as starting a flow of a public version.
    /// </summary>
    public interface IGuestPackageRequest
    {
        Guid TenantId { get; }
        Guid RequestedItemId { get; }
    }
}
