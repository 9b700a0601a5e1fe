/*
 * Adds the FlowStepId and FlowStepToId pair to a document data request, as an ITaskRequest.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;

using System;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    public class TaskDocumentDataRequest : DocumentDataRequest, ITaskRequest
    {
        public Guid FlowStepId { get; set; }
        public Guid FlowStepToId { get; set; }
    }
}
