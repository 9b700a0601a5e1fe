/*
 * Carries one flow step to a bot: the flow's names and description, the step's name and
 * description, a comment, and the template and template version it runs on. The step's data,
 * lines, roles and attachments travel as arrays of the export flow message types.
 */
using Fennorix.Export.Messages.Flows;
using System;

namespace Fennorix.Web.ServicesAPI.Messages
{

    public class BotFlowStepMessage
    {

        /// <summary>
        /// A numeric flow identifier, unlike the Guid identifiers used for the template and
        /// version.
        /// </summary>
        public Int64 FlowCorrelativeId { get; set; }
        public string FlowName { get; set; }
        public string FlowDescription { get; set; }
        public string FlowStepName { get; set; }
        public string FlowStepDescription { get; set; }
        public string FlowComment { get; set; }
        public Guid TemplateId { get; set; }
        public string TemplateName { get; set; }
        public string TemplateDescription { get; set; }
        public Guid TemplateVersionId { get; set; }
        public string TemplateVersionName { get; set; }
        public string TemplateVersionDescription { get; set; }
        public DataMessage[] Data { get; set; }
        public DataLineMessage[] Lines { get; set; }
        public RoleMessage[] Roles { get; set; }
        public AttachmentMessage[] Attachments { get; set; }
    }
}
