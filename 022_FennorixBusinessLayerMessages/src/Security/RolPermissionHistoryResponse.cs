using System;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// A change of a security role's members.
    /// </summary>
    [Serializable]
    public class RolPermissionHistoryResponse : PermissionHistoryResponse
    {
    }
}
