using System;
using Fennorix.BusinessLayer.Interfaces;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// A user, group or node that belongs to a template role.
    /// </summary>
    public class TemplateRoleMember : ITemplateRoleMember
    {
        public Guid Id { get; set; }

        public string Type { get; set; }

        public string Name { get; set; }
    }
}
