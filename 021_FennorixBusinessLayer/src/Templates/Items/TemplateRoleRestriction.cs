using System;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// A security member a role's members are narrowed to, and how (the rule).
    /// </summary>
    public class TemplateRoleRestriction
    {
        public Guid SecurityMemberId { get; set; }

        public string Rule { get; set; }
    }
}
