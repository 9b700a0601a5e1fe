using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// Security roles to act on, each a Role row of Roles.
    /// </summary>
    [Serializable]
    public class SecurityRoleRequest : BaseRequestWithSession
    {
        public SecurityRoleMessage Roles { get; set; } = new SecurityRoleMessage();
    }
}
