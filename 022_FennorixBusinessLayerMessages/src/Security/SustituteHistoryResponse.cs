using System;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// A change of a user's substitutes (ItemName the substitute, Operation the period).
    /// </summary>
    [Serializable]
    public class SustituteHistoryResponse : PermissionHistoryResponse
    {
    }
}
