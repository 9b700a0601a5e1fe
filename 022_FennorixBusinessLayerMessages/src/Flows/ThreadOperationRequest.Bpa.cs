using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// The BPA's request: one operation on threads of the tenant's flows.
    /// </summary>
    public partial class ThreadOperationRequest
    {
        public ThreadOperationRequest()
        {
        }

        public ThreadOperationRequest(Guid tenantId, ThreadOperationType operation, List<FlowThreadRequest> threads)
        {
            Operation = operation;
            Threads = threads;
            threads.ForEach(thread => thread.TenantId = tenantId);
        }
    }
}
