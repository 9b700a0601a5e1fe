using Qframework.Common;

namespace Qframework.BusinessLayer.Messages.Security
{
    public partial class SimpleSecurityMemberMessage
    {
        public string Email { get; set; }

        /// <summary>
        /// The kind of member its flags tell, a work queue first, then a node, then a group; else a user.
        /// </summary>
        public SecurityMemberType SecurityMemberType =>
            IsWorkQueue ? SecurityMemberType.WorkQueue : IsNode ? SecurityMemberType.Node : IsGroup ? SecurityMemberType.Group : SecurityMemberType.User;
    }
}
