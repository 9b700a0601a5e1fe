using Fennorix.Common;
using Fennorix.GARVAVIK.Mvc.Models.Members;
using Qframework.Common;

namespace Fennorix.GARVAVIK.Mvc.Models.Other
{
    /// <summary>
    /// An operation a member holds on a node, and where it comes from: the member himself, a role of
    /// his, a group of his or a role of that group.
    /// </summary>
    public class NodeOperationTrackingModel
    {
        public OrganizationNodeModel Node { get; set; }

        public object Operation { get; set; }

        public AccessLevel AccessLevel { get; set; }

        public bool Inheritable { get; set; }

        public PermissionSourceType SourceType { get; set; }

        public SecurityMemberModel Role { get; set; }

        public SecurityMemberModel Group { get; set; }
    }
}
