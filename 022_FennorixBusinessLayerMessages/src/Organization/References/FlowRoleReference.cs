/*
 * Serializable data holder that pairs a FlowResponse with a template role's Guid and name, with no
 * further logic.
 */
namespace Fennorix.BusinessLayer.Messages.Organization.References
{
    using System;

    using Fennorix.BusinessLayer.Messages.Flows;

    [Serializable]
    public class FlowRoleReference
    {
        public FlowResponse Flow { get; set; }

        public Guid TemplateRoleId { get; set; }

        public string TemplateRoleName { get; set; }
    }
}
