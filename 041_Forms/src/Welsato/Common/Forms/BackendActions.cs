using Fennorix.BusinessLayer.Messages.Security;
using Qframework.Client.Session;

namespace Welsato.Common.Forms
{
    /// <summary>
    /// The forms' calls to the back end, as operations of the host the tool is logged on to.
    /// </summary>
    public class BackendActions : IBackendActions
    {
        public SecurityMemberMessage.SecurityMemberDataTable GetSecurityMembers(SecurityMembersListRequest req)
        {
            req.SessionId = ToolSession.Session.SessionId;
            return ToolSession.Dispatcher.ExecuteSync<SecurityMemberMessage>("GetSecurityMembers", req).SecurityMember;
        }
    }
}
