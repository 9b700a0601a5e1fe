using System;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// A change of a role's operations on a package.
    /// </summary>
    [Serializable]
    public class PackagePermissionHistoryResponse : PermissionHistoryResponse
    {
    }
}
