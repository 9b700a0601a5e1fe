using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// The security roles of a tool: asks for them by tool name, or carries them to update.
    /// </summary>
    [Serializable]
    public class SecurityToolOperationRequest : BaseRequestWithSession
    {
        public SecurityToolOperationRequest()
        {
        }

        public SecurityToolOperationRequest(string toolName, SecurityRoleMessage roles = null)
        {
            ToolName = toolName;
            Roles = roles;
        }

        public string ToolName { get; set; }

        public SecurityRoleMessage Roles { get; set; }

        public List<string> Operations { get; set; } = new List<string>();
    }
}
