using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// An item asked about for a user: UserId, or the session's user when empty.
    /// </summary>
    [Serializable]
    public class GenericSecurityItemRequest<T> : GenericItemRequest<T>
    {
        public Guid UserId { get; set; }
    }
}
