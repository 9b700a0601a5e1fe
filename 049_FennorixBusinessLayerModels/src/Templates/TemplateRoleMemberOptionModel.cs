using System;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Models.Templates
{
    /// <summary>
    /// A security member that may be picked for a template role.
    /// </summary>
    public class TemplateRoleMemberOptionModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public SecurityMemberType SecurityMemberType { get; set; }
    }
}
