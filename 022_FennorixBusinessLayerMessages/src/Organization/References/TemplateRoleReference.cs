namespace Fennorix.BusinessLayer.Messages.Organization.References
{
    using System;

    /// <summary>
    /// A template role a member is assigned to, with the template that holds it.
    /// </summary>
    [Serializable]
    public class TemplateRoleReference
    {
        public Guid TemplateId { get; set; }

        public string TemplateName { get; set; }

        public Guid TemplateRoleId { get; set; }

        public string TemplateRoleName { get; set; }
    }
}
