using System.Collections.Generic;
using System.IO;
using System.Web.Mvc;
using Fennorix.BPM.Mvc.Actions;
using Fennorix.BPM.Mvc.Helpers;
using Fennorix.Common;

namespace Fennorix.BPM.Mvc.Site.Helpers
{
    /// <summary>
    /// ModelHelper class.
    /// </summary>
    public static class ModelHelper
    {
        /// <summary>
        /// Whether a check-in comment is required
        /// </summary>
        public static bool IsCheckinCommentRequired
        {
            // These read-only properties let views reach backend settings and well-known class ids
            // without depending on the backend types.
            get { return BackendActions.Instance.IsCheckinCommentRequired; }
        }

        /// <summary>
        /// Initial step StepClassId
        /// </summary>
        public static System.Guid InitialStepClassId
        {
            get { return CommonHelper.InitialStepClassId; }
        }

        /// <summary>
        /// Start event StepClassId
        /// </summary>
        public static System.Guid StartEventClassId
        {
            get { return CommonHelper.StartEventClassId; }
        }

        /// <summary>
        /// Gets the security bpm operations.
        /// </summary>
        /// <returns>List of bpm operations</returns>
        public static List<PackageOperation> GetSecurityBPMOperations()
        {
            return BackendActions.Instance.SecurityBPMOperations;
        }

        public static string RenderRazorViewToString(this Controller controller, string viewName, object model)
        {
            // The model is placed in the controller's own ViewData, so it replaces whatever model
            // the controller had set before.
            controller.ViewData.Model = model;
            using (var sw = new StringWriter())
            {
                // A partial view lookup means the view renders without a layout.
                var viewResult = ViewEngines.Engines.FindPartialView(controller.ControllerContext, viewName);
                var viewContext = new ViewContext(controller.ControllerContext, viewResult.View, controller.ViewData, controller.TempData, sw);
                viewResult.View.Render(viewContext, sw);
                // The view is released to its engine once rendered, before the text is read back.
                viewResult.ViewEngine.ReleaseView(controller.ControllerContext, viewResult.View);
                return sw.GetStringBuilder().ToString();
            }
        }

        /// <summary>
        /// Gets the user security tools operations.
        /// </summary>
        /// <returns>User security tools operations</returns>
        public static List<ToolOperation> GetSecurityToolOperations()
        {
            // A new list on every call, always both Worklets and Templates, whatever the user's
            // actual rights, so callers may change it.
            var operations = new List<ToolOperation> { ToolOperation.Worklets, ToolOperation.Templates };
            return operations;
        }
    }
}
