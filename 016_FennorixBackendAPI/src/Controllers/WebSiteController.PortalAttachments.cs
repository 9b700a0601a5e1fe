using System.Threading.Tasks;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Common;
using Qframework.BackEnd.Messages;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The portal's attachment operations over 018's AttachmentAction: a file put in the temporary
    /// store before its flow starts, a checked-out attachment's working copy from the flow's and
    /// the task's pages, and the file a flow's document datum points to (a guest's with the
    /// guest's token).
    /// </summary>
    public partial class WebSiteController
    {
        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public Task<VoidResponse> UploadTempAttachment(TempAttachmentMessage req)
        {
            return AttachmentAction.UploadTempAttachmentAsync(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public AttachmentResponse DownloadCheckOutFlowAttachment(AttachmentRequest req)
        {
            return AttachmentAction.DownloadCheckOutAttachment(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public AttachmentResponse DownloadCheckOutTaskAttachment(AttachmentRequest req)
        {
            return AttachmentAction.DownloadCheckOutAttachment(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public Task<AttachmentResponse> OpenTaskDocumentData(TaskDocumentDataRequest req)
        {
            return AttachmentAction.OpenDocumentDataAsync(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public Task<AttachmentResponse> OpenStartEventDocumentData(DocumentDataRequest req)
        {
            return AttachmentAction.OpenDocumentDataAsync(req);
        }

        [HttpPut]
        [Session(GuestUserPolicy.Deny)]
        [GuestRequestValidation(PackageOperation.Respond)]
        public Task<AttachmentResponse> OpenGuestTaskDocumentData(GuestDocumentDataRequest req)
        {
            return AttachmentAction.OpenDocumentDataAsync(req);
        }
    }
}
