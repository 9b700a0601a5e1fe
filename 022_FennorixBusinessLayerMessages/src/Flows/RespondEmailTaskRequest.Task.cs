using System;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    public partial class RespondEmailTaskRequest
    {
        public RespondEmailTaskRequest()
        {
        }

        /// <summary>
        /// The response of the key to the task, with the addressee's comment.
        /// </summary>
        public RespondEmailTaskRequest(Guid flowId, Guid flowStepId, Guid flowStepToId, string key, string comment = null)
            : base(flowId, flowStepId, flowStepToId)
        {
            Key = key;
            Comment = comment;
        }
    }
}
