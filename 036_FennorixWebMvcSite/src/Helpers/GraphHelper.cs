using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Web.Mvc.SessionManagement;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc.Site.Helpers
{
    /// <summary>
    /// What the flow graph pages read about a flow's steps: the worklet a step stands in, the steps
    /// whose threads failed, and the links of the steps on the drawing.
    /// </summary>
    public static class GraphHelper
    {
        private static FennorixSessionManager SessionManager => SessionManagerHelper.GetSessionManager<FennorixSessionManager>();

        /// <summary>
        /// The worklet that a flow step of a parent flow calls.
        /// </summary>
        public static Guid? GetWorkletIdFromReferencedWorklet(Guid parentFlowStepId)
        {
            return SessionManager.Connector.Put<WorkletMessage>("GetReferencedTemplateWorklet", new FlowStepRequest { StepId = parentFlowStepId })?.Id;
        }

        /// <summary>
        /// The worklet that holds the template step.
        /// </summary>
        public static Guid? GetWorkletIdFromParentWorklet(Guid stepId)
        {
            return SessionManager.Connector.Get<WorkletMessage>("GetParentTemplateWorklet", new { stepId })?.Id;
        }

        /// <summary>
        /// The steps where a thread of the flow stopped on an error.
        /// </summary>
        public static async Task<List<Guid>> GetStepsInError(Guid flowId)
        {
            var threads = await SessionManager.Connector.PutAsync<List<FlowThreadMessage>>("GetFlowThreads", new FlowRequest(flowId));
            return threads.Where(t => !string.IsNullOrEmpty(t.ErrorMessage) && t.CurrentStepId.HasValue).Select(t => t.CurrentStepId.Value).ToList();
        }

        /// <summary>
        /// One area a step of the flow, linking to the step's details (its custom form where the
        /// step's class has one).
        /// </summary>
        public static async Task<string> GetFlowMapAreas(Guid flowId, Guid templateId, Guid versionId, Guid? parentFlowStepId, bool filterByParentStepId,
            Guid? containerStepId, Guid? workletId, Dictionary<Guid, string> stepCustomForms, bool? useEmptyLayout)
        {
            var steps = await new FlowActions(SessionManager).GetFlowSteps(flowId, containerStepId: containerStepId);
            var areas = new StringBuilder();
            foreach (var step in steps)
            {
                string form = stepCustomForms.TryGetValue(step.TemplateStep.TemplateStepClassId, out var url) ? url : "FlowStepDetails";
                string href = form + "?flowId=" + flowId + "&templateId=" + templateId + "&templateVersionId=" + versionId + "&stepId=" + step.FlowStepId
                    + "&templateStepId=" + step.TemplateStep.TemplateStepId + "&useEmptyLayout=" + (useEmptyLayout ?? false);
                areas.Append("<area shape=\"rect\" href=\"" + HttpUtility.HtmlAttributeEncode(href) + "\" title=\"" + HttpUtility.HtmlAttributeEncode(step.FlowStepName) + "\" />");
            }
            return areas.ToString();
        }
    }
}
