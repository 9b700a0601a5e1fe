using System;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Web.Mvc.Models;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// The lookups of the template items' panels.
    /// </summary>
    public partial class BackendActions
    {
        /// <summary>
        /// The security member of that id, as a role's member restriction shows it.
        /// </summary>
        public SimpleSecurityMemberModel GetSecurityMember(Guid memberId)
        {
            var member = SessionManager.Connector.Get<SimpleSecurityMemberMessage>("GetSecurityMember", new { memberId });
            return new SimpleSecurityMemberModel(member.Id, member.Name, member.Description, member.SecurityMemberType) { Email = member.Email };
        }
    }
}
