using System;
using Qframework.Common;

namespace Fennorix.BusinessLayer
{
    /// <summary>
    /// The access a security role has to an item of a package (a view, a KPI, a chart, a
    /// dashboard).
    /// </summary>
    public class PackageItemPermission
    {
        public Guid SecurityRoleId { get; set; }

        public AccessLevel Permission { get; set; }
    }
}
