using System;

namespace Fennorix.BusinessLayer.Messages.Interfaces
{
    /// <summary>
    /// A request about one package (a folder, template or version), checked against the caller's
    /// rights on it.
    /// </summary>
    public interface IPackageRequest
    {
        Guid PackageId { get; }
    }
}
