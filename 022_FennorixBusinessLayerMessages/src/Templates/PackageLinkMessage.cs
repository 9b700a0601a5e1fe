/*
 * Describes one link of a package within a session: its name, URL, target, icon, owner, per-role
 * permissions and link type. Links form a tree, since each can hold child links in ChildNodes and
 * refer to a parent through ParentLinkId. These are separate fields, and nothing here keeps them
 * consistent with each other.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Common;
using Qframework.BackEnd.Messages;
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class PackageLinkMessage : BaseRequestWithSession, IPackageRequest
    {
        private string _name;
        private string _description;
        private string _url;
        /// <summary>
        /// Permissions and ChildNodes start null, so walking the tree must allow for a null child
        /// list at each node.
        /// </summary>
        private List<PackageItemPermissionMessage> _permissions;
        private Guid _owner;
        private Guid _packageId;
        private long _packageCorrelativeId;
        private Guid _id;
        private bool _restrictPermissions;
        private string _target;
        private List<PackageLinkMessage> _childNodes;
        private Guid _parentLinkId;
        private int _index;
        private PackageLinkType _packageLinkType;
        private string _iconName;

        public string Name { get => _name; set => _name = value; }
        public string Description { get => _description; set => _description = value; }
        public string Url { get => _url; set => _url = value; }
        public List<PackageItemPermissionMessage> Permissions { get => _permissions; set => _permissions = value; }
        public Guid Owner { get => _owner; set => _owner = value; }
        public Guid PackageId { get => _packageId; set => _packageId = value; }
        public long PackageCorrelativeId { get => _packageCorrelativeId; set => _packageCorrelativeId = value; }
        public Guid Id { get => _id; set => _id = value; }
        public bool RestrictPermissions { get => _restrictPermissions; set => _restrictPermissions = value; }
        public string Target { get => _target; set => _target = value; }
        public List<PackageLinkMessage> ChildNodes { get => _childNodes; set => _childNodes = value; }
        public Guid ParentLinkId { get => _parentLinkId; set => _parentLinkId = value; }
        public int Index { get => _index; set => _index = value; }
        public PackageLinkType Type { get => _packageLinkType; set => _packageLinkType = value; }

        /// <summary>
        /// Icon class name.
        /// </summary>
        public string IconName { get => _iconName; set => _iconName = value; }

        /// <summary>
        /// Every link type other than Custom and Filter counts as a system link; for example, a
        /// Custom link gives false, while any other enum value gives true.
        /// </summary>
        public bool IsSystemLink
        {
            get { return Type != PackageLinkType.Custom && Type != PackageLinkType.Filter; }
        }
    }
}
