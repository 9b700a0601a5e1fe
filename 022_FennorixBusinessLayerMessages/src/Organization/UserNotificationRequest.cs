using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// The users whose welcome notification is sent again.
    /// </summary>
    [Serializable]
    public class UserNotificationRequest
    {
        public List<Guid> UserIds { get; set; }
    }
}
