/*
 * Exposes flow-engine operations as ASMX web methods: finalizing a flow or its waiting steps,
 * delegating a task, and listing a flow's waiting steps. Each method wraps its arguments in a
 * business request object and hands it to the static FlowInfo layer, so the class keeps no state
 * of its own. DelegateTask is the only method that makes two business calls: it reads the step's
 * stored subject when the caller supplies none, then delegates.
 */
using System;
using System.Web.Services;
using System.Collections.Generic;

using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.Common;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common;
using Qframework.Common.Diagnostics;
using Qframework.Common.Exceptions;
using Qframework.Web;
using Qframework.Web.SessionManagement;
using Fennorix.Web.Common;

namespace Fennorix.Web.Services
{
    using Fennorix.Web.Services.Messages;

	[WebService(Namespace = "http://tempuri.org/")]
	[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class WebOperations : WebService
    {
        [WebMethod(EnableSession = true)]
        public void FinalizeWaitingStepsByName(Guid flowId, string templateStepName)
        {
            // Both finalize-by-step methods build the same request type and differ only in which
            // template-step key they set; the other key keeps its default value.
            FlowInfo.FinalizeWaitingSteps(new FlowStepOperationRequest(flowId) { TemplateStepName = templateStepName });
        }
        [WebMethod(EnableSession = true)]
        public void FinalizeWaitingStepsById(Guid flowId, Guid templateStepId)
        {
            FlowInfo.FinalizeWaitingSteps(new FlowStepOperationRequest(flowId) { TemplateStepId = templateStepId });
        }
        [WebMethod(EnableSession = true)]
        public void FinalizeFlow(Guid flowId)
        {
            FlowInfo.FinalizeFlow(flowId);
        }
        [WebMethod(EnableSession = true)]
        public void DelegateTask(Messages.DelegationRequest request)
        {
            if (request == null)
                throw new ArgumentNullException("request");
            // The three ids go through the constructor, while roles, addressees and subject are
            // copied onto the business request afterwards.
            Fennorix.BusinessLayer.Messages.Engine.DelegationRequest businessRequest = new Fennorix.BusinessLayer.Messages.Engine.DelegationRequest(request.FlowId, request.FlowStepId, request.FlowStepToId);
            businessRequest.DelegateRoles = request.DelegateRoles;
            businessRequest.Addressees.AddRange(request.Addressees);
            // A null or empty subject falls back to the subject already stored on the step being
            // delegated, which costs an extra GetFlowStep call before DelegateTask.
            if (string.IsNullOrEmpty(request.Subject))
                businessRequest.Subject = FlowInfo.GetFlowStep(new FlowStepRequest(request.FlowId, request.FlowStepId)).Subject;
            else
                businessRequest.Subject = request.Subject;
            
            FlowInfo.DelegateTask(businessRequest);
        }
        [WebMethod(EnableSession = true)]
        public List<FlowStepMessage> GetFlowWaitingSteps(Guid flowId)
        {
            List<FlowStepMessage> steps = new List<FlowStepMessage>();
            // Each business step is reduced to its id, name, description and template step id,
            // kept in the order FlowInfo returns them.
            var businessSteps = FlowInfo.GetFlowWaitingSteps(new FlowRequest(flowId));
            foreach (var stp in businessSteps)
                steps.Add(new FlowStepMessage(stp.FlowStepId, stp.FlowStepName, stp.FlowStepDescription, stp.TemplateStep.TemplateStepId));
            return steps;
        }
    }
}
