using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Web.Mvc.Models;

namespace Fennorix.Web.Mvc
{
    public partial class FlowActions
    {
        /// <summary>
        /// Starts a flow from the back end's flow message as the public services fill it in.
        /// </summary>
        public async Task<FlowResponse> StartFlowByMessage(FlowMessage flow)
        {
            return await SessionManager.Connector.PostAsync<FlowResponse>("StartFlow", flow);
        }

        /// <summary>
        /// Adds a new attachment to the flow itself; the reply carries its id.
        /// </summary>
        public Task<UploadAttachmentResponse> UploadNewFlowAttachmentAsync(AttachmentMessage req)
        {
            return SessionManager.Connector.PostAsync<UploadAttachmentResponse>("UploadNewFlowAttachment", req);
        }

        /// <summary>
        /// Delegates the task to the members given; the back end's delegation names members only, so
        /// no role ids go with delegateRoles.
        /// </summary>
        public Task DelegateTask(Guid flowId, Guid taskId, Guid taskToId, string subject, bool delegateRoles, List<RoleMemberModel> members)
        {
            return DelegateTask(flowId, taskId, taskToId, subject, null, members.Select(member => member.Id).ToList());
        }

        public Task<AttachmentContentModel> DownloadTaskAttachmentAsync(Guid attachmentId, int version, Guid flowId, Guid stepId, Guid stepToId)
        {
            return DownloadTaskAttachmentAsync(attachmentId, version, flowId, stepId, stepToId, null, null);
        }

        public Task<AttachmentContentModel> DownloadCheckOutTaskAttachmentAsync(Guid attachmentId, int version, Guid flowId, Guid stepId, Guid stepToId)
        {
            return DownloadCheckOutTaskAttachmentAsync(attachmentId, version, flowId, stepId, stepToId, null, null);
        }
    }
}
