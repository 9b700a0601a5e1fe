using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Lists;

namespace Fennorix.Application.Bpa.BusinessLayer.Interfaces
{
    /// <summary>
    /// The BPA's operations on the flows of the host it is logged on to.
    /// </summary>
    public interface IBpaActions
    {
        /// <summary>
        /// One page of the flows the request asks for, and the count of all of them.
        /// </summary>
        List<Flow> GetFlows(PackageListRequest request, out int totalElements);

        /// <summary>
        /// The threads of a flow, with the step each stands on and its status as the BPA shows it.
        /// </summary>
        List<FlowThreadMessage> GetFlowThreads(FlowRequest request);

        void PerformOperationOnThreads(ThreadOperationRequest request);
    }
}
