using System;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BackEnd.BusinessActions.Helpers;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.DataLayer.Storage;
using Qframework.BackEnd.Messages;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Flows
{
    /// <summary>
    /// The portal's attachment operations: a file put in the temporary store before the flow it
    /// goes with is started, and the file a document datum of a flow points to.
    /// </summary>
    public partial class AttachmentAction
    {
        /// <summary>
        /// Keeps the file under its id in the temporary store, where a start or a response that
        /// names it without content takes it from (FlowAction.AddAttachments).
        /// </summary>
        public async Task<VoidResponse> UploadTempAttachmentAsync(TempAttachmentMessage req)
        {
            using (var context = new DataAccessContext())
                ResolveSession(context);
            await new TempLocalStorage().UploadTempAttachmentAsync(new FlowAttachment { Id = req.AttachId, Name = req.Name, Content = req.Content ?? new byte[0] }, UserId);
            return new VoidResponse();
        }

        /// <summary>
        /// The attachment (at its version) the document datum's value of that instance names.
        /// </summary>
        public Task<AttachmentResponse> OpenDocumentDataAsync(DocumentDataRequest req)
        {
            string value;
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                Flow flow = EngineAction.LoadFlow(TenantId, req.FlowId, context);
                FlowData data = flow.Data.FirstOrDefault(d => d.TemplateData.Id == req.DataId);
                value = data == null ? null : data.Values.Select(v => v.Value).ElementAtOrDefault(req.Instance);
            }
            if (string.IsNullOrEmpty(value))
                throw new ObjectNotFoundException(req.DataId.ToString());
            return DownloadAttachmentAsync(new AttachmentRequest
            {
                FlowId = req.FlowId,
                AttachId = DocumentDataHelper.GetAttachmentId(value),
                AttachVersion = DocumentDataHelper.GetAttachmentVersion(value)
            });
        }
    }
}
