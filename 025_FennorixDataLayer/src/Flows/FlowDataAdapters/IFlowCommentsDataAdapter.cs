/*
 * Writes, loads and prunes the comments on a flow. Adding a comment takes the current step, step
 * destination, user and edit action.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowDataAdapters
{
    public interface IFlowCommentsDataAdapter
    {
        /// <summary>
        /// addResponseToComment defaults to false, so callers must opt in explicitly.
        /// </summary>
        void AddFlowComment(Flow flow, FlowStep currentStep, FlowStepTo currentStepTo, User user, Qframework.Common.EditActions editAction, DataAccessContext context, bool addResponseToComment = false);

        void FillFlowComments(Flow flow, DataAccessContext context);

        List<FlowComment> GetFlowComments(Guid flowId, DataAccessContext context);

        void FillFlowCommentsWhen(Flow flow, DateTime value, DataAccessContext context);

        void DeleteCommentsAfter(Flow flow, FlowStep previousStep, DataAccessContext context);
    }
}
