using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Web.Mvc.SessionManagement;
using Fennorix.Web.Mvc.Site.Helpers;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc.Site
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

        /// <summary>
        /// One area a step of the template version, linking to its custom form where the step's class
        /// has one.
        /// </summary>
        public static async Task<string> GetTemplateMapAreas(Guid templateId, Guid versionId, Guid? containerStepId, Guid? workletId, Dictionary<Guid, string> stepCustomForms)
        {
            var steps = await new PackageActions(SessionManager).GetTemplateSteps(templateId, versionId);
            var areas = new StringBuilder();
            foreach (var step in steps.Where(s => stepCustomForms.ContainsKey(s.TemplateStepClassId)))
            {
                string href = stepCustomForms[step.TemplateStepClassId] + "?templateId=" + templateId + "&templateVersionId=" + versionId + "&templateStepId=" + step.TemplateStepId;
                areas.Append("<area shape=\"rect\" href=\"" + HttpUtility.HtmlAttributeEncode(href) + "\" title=\"" + HttpUtility.HtmlAttributeEncode(step.Name) + "\" />");
            }
            return areas.ToString();
        }

        #region Images

        public static ImageFormat DefaultImageFormat => ImageFormat.Png;

        /// <summary>
        /// A step class as one box with its name.
        /// </summary>
        public static Bitmap RenderStepClassImage(Guid stepClassId, bool showDecisions)
        {
            return Draw(new[] { StepsDesigner.Instance.GetStepClass(stepClassId).Name }, new HashSet<int>());
        }

        public static async Task<Bitmap> RenderStepImage(Guid templateId, Guid versionId, Guid? workletId, Guid templateStepId)
        {
            var steps = await new PackageActions(SessionManager).GetTemplateSteps(templateId, versionId);
            return Draw(steps.Where(s => s.TemplateStepId == templateStepId).Select(s => s.Name), new HashSet<int>());
        }

        /// <summary>
        /// The steps of the version (of the container step given), one box each in their order.
        /// </summary>
        public static async Task<Bitmap> RenderTemplateGraphImage(Guid templateId, Guid versionId, Guid? workletId, Guid? containerStepId)
        {
            var steps = await TemplateSteps(templateId, versionId, containerStepId);
            return Draw(steps.Select(s => s.Name), new HashSet<int>());
        }

        /// <summary>
        /// The version's steps, those the flow went through marked.
        /// </summary>
        public static async Task<Bitmap> RenderFlowGraphImage(Guid templateId, Guid versionId, Guid? workletId, Guid flowId, Guid? containerStepId, Guid? parentFlowStepId, bool filterByParentStepId)
        {
            return await RenderFlowGraphPathSimulation(templateId, versionId, workletId, flowId, int.MaxValue, containerStepId, parentFlowStepId, filterByParentStepId);
        }

        /// <summary>
        /// The version's steps, the first flowStepIndex steps the flow went through marked.
        /// </summary>
        public static async Task<Bitmap> RenderFlowGraphPathSimulation(Guid templateId, Guid versionId, Guid? workletId, Guid flowId, int flowStepIndex, Guid? containerStepId, Guid? parentFlowStepId, bool filterByParentStepId)
        {
            var steps = await TemplateSteps(templateId, versionId, containerStepId);
            var flowSteps = await new FlowActions(SessionManager).GetFlowSteps(flowId, containerStepId: containerStepId);
            var visited = new HashSet<Guid>(flowSteps.OrderBy(s => s.TimeStarted).Take(flowStepIndex).Select(s => s.TemplateStep.TemplateStepId));
            var marked = new HashSet<int>(steps.Select((s, i) => visited.Contains(s.TemplateStepId) ? i : -1).Where(i => i >= 0));
            return Draw(steps.Select(s => s.Name), marked);
        }

        private static async Task<List<Fennorix.Web.Mvc.Models.TemplateStepModel>> TemplateSteps(Guid templateId, Guid versionId, Guid? containerStepId)
        {
            var steps = await new PackageActions(SessionManager).GetTemplateSteps(templateId, versionId);
            return steps.Where(s => s.ParentTemplateStepId == (containerStepId ?? Guid.Empty)).ToList();
        }

        /// <summary>
        /// The names as boxes in a row joined by arrows; the marked boxes are filled.
        /// </summary>
        private static Bitmap Draw(IEnumerable<string> names, ISet<int> marked)
        {
            var list = names.ToList();
            const int width = 140, height = 50, gap = 30;
            var bitmap = new Bitmap(Math.Max(1, list.Count) * (width + gap) + gap, height + 2 * gap);
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 9))
            {
                graphics.Clear(Color.White);
                for (int i = 0; i < list.Count; i++)
                {
                    var box = new Rectangle(gap + i * (width + gap), gap, width, height);
                    if (marked.Contains(i))
                        graphics.FillRectangle(Brushes.LightGreen, box);
                    graphics.DrawRectangle(Pens.Black, box);
                    graphics.DrawString(list[i] ?? string.Empty, font, Brushes.Black, box, new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
                    if (i > 0)
                        graphics.DrawLine(Pens.Black, box.Left - gap, gap + height / 2, box.Left, gap + height / 2);
                }
            }
            return bitmap;
        }

        #endregion
    }
}
