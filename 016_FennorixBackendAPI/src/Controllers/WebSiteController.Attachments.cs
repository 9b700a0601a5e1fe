using System;
using System.Threading.Tasks;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Common;
using Qframework.BackEnd.Messages;

namespace Fennorix.Backend.API.Controllers
{
    public partial class WebSiteController
    {
        /// <summary>
        /// Every access builds a new AttachmentAction bound to this request's ActionId, so no
        /// instance is shared between calls.
        /// </summary>
        protected AttachmentAction AttachmentAction { get { return new AttachmentAction(ActionId); } }

        #region AttachmentAction

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public Task<VoidResponse> UploadFlowAttachment(AttachmentMessage req)
        {
            // Flow and task uploads make the same call, and the message alone decides which one is
            // meant.
            return AttachmentAction.UploadAttachmentAsync(req);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public async Task<Guid> UploadNewTaskAttachment(AttachmentMessage req)
        {
            // Unlike the other uploads, this one answers with the new attachment's id, taken from
            // the awaited response.
            return (await AttachmentAction.UploadNewAttachmentAsync(req)).AttachId;
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public Task<VoidResponse> UploadTaskAttachment(AttachmentMessage req)
        {
            return AttachmentAction.UploadAttachmentAsync(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public Task<AttachmentResponse> DownloadAttachment(AttachmentRequest req)
        {
            // The downloads use PUT so the request travels in the body.
            return AttachmentAction.DownloadAttachmentAsync(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public Task<AttachmentResponse> DownloadFlowAttachment(AttachmentRequest req)
        {
            return AttachmentAction.DownloadAttachmentAsync(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public Task<AttachmentResponse> DownloadTaskAttachment(AttachmentRequest req)
        {
            return AttachmentAction.DownloadAttachmentAsync(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public AttachmentResponse DownloadCheckOutAttachment(AttachmentRequest req)
        {
            // This is the only synchronous call here, with no Task wrapper.
            return AttachmentAction.DownloadCheckOutAttachment(req);
        }

        #endregion
    }
}
