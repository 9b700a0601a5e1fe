/*
 * Carries what is needed to start a flow: the version and template, a name and description,
 * initial data values keyed by data id, role assignments, attachments and a comment.
 */
namespace Fennorix.BusinessLayer.Messages.Qform.Flow
{
    public class StartFlowRequest
    {
        public System.Guid VersionId { get; set; }


        public System.Guid TemplateId { get; set; }


        /// <summary>
        /// Read-only alias that always returns VersionId.
        /// </summary>
        public System.Guid PackageId => this.VersionId;


        public string FlowName { get; set; }


        public string FlowDescription { get; set; }


        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Guid, string>> DataIdsWithValues { get; set; }


        public System.Collections.Generic.List<Fennorix.BusinessLayer.Messages.Qform.Flow.FlowRoleResponse> Roles { get; set; }


        public System.Collections.Generic.List<Fennorix.BusinessLayer.Messages.Flows.AttachmentMessage> Attachments { get; set; }


        public string Comment { get; set; }
    }
}
