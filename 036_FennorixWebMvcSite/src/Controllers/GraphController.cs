/*
 * Turns a graph request into a PNG response: the action first fills in a missing worklet id from
 * the parent flow step or the step, then picks a GraphHelper renderer by request type, encodes the
 * returned bitmap to bytes and disposes it. A request whose type matches no case yields an empty
 * byte array served as image/png.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Web.Mvc;
using Fennorix.Web.Mvc.Site.ViewModels;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    public class GraphController : Controller
    {
        public async Task<ActionResult> Draw(GraphOptionsRequest graphOptions)
        {
            Bitmap bitmap = null;

            // An explicit workletId is kept; otherwise parentFlowStepId takes precedence over
            // stepId, and if neither is set the id stays null and is passed on as null.
            if (!graphOptions.workletId.HasValue)
            {
                if (graphOptions.parentFlowStepId.HasValue)
                {
                    graphOptions.workletId = GraphHelper.GetWorkletIdFromReferencedWorklet(graphOptions.parentFlowStepId.Value);
                }
                else if (graphOptions.stepId.HasValue)
                {
                    graphOptions.workletId = GraphHelper.GetWorkletIdFromParentWorklet(graphOptions.stepId.Value);
                }
            }

            switch (graphOptions.requestType)
            {
                case ImageRequestType.StepClassImage:
                case ImageRequestType.StepClassImageBig:
                    // Both step class types share one renderer; only the Big variant draws
                    // decisions.
                    var showDecisions = graphOptions.requestType == ImageRequestType.StepClassImageBig;
                    bitmap = GraphHelper.RenderStepClassImage(graphOptions.stepClassId.Value, showDecisions);
                    break;
                case ImageRequestType.StepImage:
                    bitmap = await GraphHelper.RenderStepImage(graphOptions.templateId.Value, graphOptions.templateVersionId.Value, graphOptions.workletId, graphOptions.templateStepId.Value);
                    break;
                case ImageRequestType.TemplateGraphImage:
                    bitmap = await GraphHelper.RenderTemplateGraphImage(graphOptions.templateId.Value, graphOptions.templateVersionId.Value, graphOptions.workletId, graphOptions.containerStepId);
                    break;
                case ImageRequestType.FlowGraphImage:
                    bitmap = await GraphHelper.RenderFlowGraphImage(graphOptions.templateId.Value, graphOptions.templateVersionId.Value, graphOptions.workletId, graphOptions.flowId.Value, graphOptions.containerStepId, graphOptions.parentFlowStepId, graphOptions.filterByParentStepId);
                    break;
                case ImageRequestType.FlowGraphImageSimulation:
                    bitmap = await GraphHelper.RenderFlowGraphPathSimulation(graphOptions.templateId.Value, graphOptions.templateVersionId.Value, graphOptions.workletId, graphOptions.flowId.Value, graphOptions.flowStepIndex, graphOptions.containerStepId, graphOptions.parentFlowStepId, graphOptions.filterByParentStepId);
                    break;
            }
            // Encoding must happen before Dispose, since the bytes are read from the live bitmap.
            byte[] img = ImageToByteArray(bitmap);
            if (bitmap != null)
            {
                bitmap.Dispose();
            }
            return File(img, "image/png");
        }

        /// <summary>
        /// Returns an empty array for a null image, otherwise the image encoded with
        /// GraphHelper.DefaultImageFormat.
        /// </summary>
        private static byte[] ImageToByteArray(Image img)
        {
            var result = new byte[0];
            if (img != null)
            {
                using (var ms = new MemoryStream())
                {
                    img.Save(ms, GraphHelper.DefaultImageFormat);
                    // ToArray on a MemoryStream still returns the written bytes after Close, so
                    // the result is read here rather than lost.
                    ms.Close();
                    result = ms.ToArray();
                }
            }
            return result;
        }


    }

}
