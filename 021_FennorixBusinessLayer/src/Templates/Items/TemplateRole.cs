using System;
using System.Collections.Generic;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// A role a package declares: who may act on the steps of its flows.
    /// </summary>
    public class TemplateRole
    {
        private List<TemplateRoleMember> members = new List<TemplateRoleMember>();
        private List<TemplateRoleRestriction> restrictions = new List<TemplateRoleRestriction>();

        public TemplateRole()
        {
        }

        public TemplateRole(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The package that declares the role.
        /// </summary>
        public Guid ContainerId { get; set; }

        public string Description { get; set; }

        public bool IsSystem { get; set; }

        public bool IsMultiUser { get; set; }

        public bool RestrictsMemberSelection { get; set; }

        public string Rule { get; set; }

        public string Label { get; set; }

        public short TabOrder { get; set; }

        public string ToolTip { get; set; }

        public List<TemplateRoleMember> Members { get { return members; } set { members = value; } }

        public List<TemplateRoleRestriction> Restrictions { get { return restrictions; } set { restrictions = value; } }

        public TemplateRole Copy(GuidCopyManager copyManager)
        {
            // A shallow clone. ContainerId and the scalar settings are kept as they are.
            var copy = (TemplateRole)MemberwiseClone();
            copy.Id = copyManager.GetCopiedId(Id, copy);
            // New lists, so adding or removing members on the copy leaves the original alone. The
            // member objects themselves are shared.
            copy.Members = new List<TemplateRoleMember>(members);
            // Same as Members: a new list that holds the same restriction objects.
            copy.Restrictions = new List<TemplateRoleRestriction>(restrictions);
            return copy;
        }
    }
}
