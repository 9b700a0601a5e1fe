using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// The operations a user holds on a node through the roles of the request.
    /// </summary>
    [Serializable]
    public class UserOperationsMessage
    {
        public Guid UserId { get; set; }

        public string UserName { get; set; }

        public List<string> Operations { get; set; }
    }
}
