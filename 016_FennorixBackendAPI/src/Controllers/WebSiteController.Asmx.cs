using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The flow operations that the ASMX and REST services' WebOperations call.
    /// </summary>
    public partial class WebSiteController
    {
        /// <summary>
        /// The steps the flow's threads wait on, each with its template step, which the callers read.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<FlowStepMessage> GetFlowWaitingSteps(Guid flowId)
        {
            var steps = OperationAction.GetFlowWaitingStepsByFlowId(flowId);
            steps.ForEach(step => step.TemplateStep = step.TemplateStep ?? new SimpleTemplateStepMessage { TemplateStepId = step.TemplateStepId });
            return steps;
        }

        /// <summary>
        /// A template step named by id or by name stands for its waiting steps; when none of them
        /// waits, nothing is finalized.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public void FinalizeWaitingSteps(FlowStepOperationRequest req)
        {
            if (req.TemplateStepId != Guid.Empty || req.TemplateStepName != null)
            {
                req.FlowStepIds.AddRange(OperationAction.GetFlowWaitingStepsByFlowId(req.FlowId)
                    .Where(step => step.TemplateStepId == req.TemplateStepId || step.Name == req.TemplateStepName).Select(step => step.FlowStepId));
                if (req.FlowStepIds.Count == 0)
                    return;
            }

            OperationAction.FinalizeWaitingSteps(req);
        }
    }
}
