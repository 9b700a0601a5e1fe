using System;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// A change of a node's managers.
    /// </summary>
    [Serializable]
    public class ManagerPermissionHistoryResponse : PermissionHistoryResponse
    {
    }
}
