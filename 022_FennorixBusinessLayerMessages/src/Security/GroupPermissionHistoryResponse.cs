using System;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// A change of a group's members.
    /// </summary>
    [Serializable]
    public class GroupPermissionHistoryResponse : PermissionHistoryResponse
    {
    }
}
