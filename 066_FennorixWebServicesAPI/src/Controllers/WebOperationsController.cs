/*
 * Exposes HTTP endpoints that act on running flows: finalizing waiting steps, finalizing a whole
 * flow, delegating a task and listing waiting steps. Each call builds a new FlowActions bound to
 * SessionManager, and some calls cast it to the Fennorix.Web.Mvc type to reach its async methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using Task = System.Threading.Tasks.Task;
using DelegationRequest = Fennorix.Web.ServicesAPI.Messages.DelegationRequest;

using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.Web.Services.Mvc;
using Fennorix.Web.ServicesAPI.Messages;

namespace Fennorix.Web.ServicesAPI.Controllers
{
    public class WebOperationsController : FennorixApiController
    {
        protected FlowActions FlowActions
        {
            get
            {
                return new FlowActions(SessionManager);
            }
        }

        /// <summary>
        /// Builds the same request type as FinalizeWaitingStepsById, but picks the steps by
        /// template step name instead of by template step id.
        /// </summary>
        [HttpPost]
        public void FinalizeWaitingStepsByName(FinalizeStepsByNameMessage message)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            var request = new FlowStepOperationRequest(message.FlowId)
            {
                TemplateStepName = message.TemplateStepName
            };
            FlowActions.FinalizeWaitingSteps(request);
        }

        [HttpPost]
        public void FinalizeWaitingStepsById(FinalizeStepsByIdMessage message)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            var request = new FlowStepOperationRequest(message.FlowId)
            {
                TemplateStepId = message.TemplateStepId
            };
            FlowActions.FinalizeWaitingSteps(request);
        }

        [HttpPost]
        public async Task FinalizeFlow(Guid flowId)
        {
            await ((Fennorix.Web.Mvc.FlowActions)FlowActions).FinalizeFlow(flowId);
        }

        /// <summary>
        /// Addressees must be non-null because Select throws on a null source. Each id becomes a
        /// RoleMemberModel that carries only Id.
        /// </summary>
        [HttpPost]
        public async Task DelegateTask(DelegationRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            var addressees = request.Addressees.Select(id => new Fennorix.Web.Mvc.Models.RoleMemberModel { Id = id }).ToList();
            string subject = request.Subject;
            // A null or empty Subject costs one extra awaited fetch of the step, whose own Subject
            // is then used for the delegation.
            if (string.IsNullOrEmpty(request.Subject))
            {
                var stepModel = await ((Fennorix.Web.Mvc.FlowActions)FlowActions).GetFlowStep(request.FlowId, request.FlowStepId);
                subject = stepModel.Subject;
            }
            await ((Fennorix.Web.Mvc.FlowActions)FlowActions).DelegateTask(request.FlowId, request.FlowStepId,
                request.FlowStepToId, subject, request.DelegateRoles, addressees);
        }

        /// <summary>
        /// Copies four fields from each waiting step into the API message. Each step's TemplateStep
        /// must be non-null, since its TemplateStepId is read.
        /// </summary>
        [HttpGet]
        public List<FlowStepMessage> GetFlowWaitingSteps(Guid flowId)
        {
            var result = new List<FlowStepMessage>();
            var steps = FlowActions.GetFlowWaitingSteps(flowId);
            foreach (Fennorix.BusinessLayer.Messages.Flows.FlowStepMessage step in steps)
            {
                result.Add(new FlowStepMessage(step.FlowStepId, step.FlowStepName,
                    step.FlowStepDescription, step.TemplateStep.TemplateStepId));
            }
            return result;
        }
    }
}
