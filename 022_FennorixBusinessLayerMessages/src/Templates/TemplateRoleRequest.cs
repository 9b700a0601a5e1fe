using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// The role is named only by RoleId; the session comes from the base request.
    /// </summary>
    [Serializable]
    public class TemplateRoleRequest : BaseRequestWithSession
    {
        /// <summary>
        /// No check here rejects Guid.Empty.
        /// </summary>
        public Guid RoleId { get; set; }
    }
}
