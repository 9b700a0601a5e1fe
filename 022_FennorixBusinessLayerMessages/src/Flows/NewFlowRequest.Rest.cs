using System;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    public partial class NewFlowRequest
    {
        public NewFlowRequest()
        {
        }

        public NewFlowRequest(Guid templateId, Guid versionId)
        {
            TemplateId = templateId;
            VersionId = versionId;
        }

        /// <summary>
        /// A template named by its correlative number, as the public services give it.
        /// </summary>
        public NewFlowRequest(long templateCorrelativeId)
        {
            TemplateCorrelativeId = templateCorrelativeId;
        }

        public long TemplateCorrelativeId { get; set; }
    }
}
