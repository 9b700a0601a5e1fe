using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Mvc;
using Fennorix.BPM.Extensions;
using Fennorix.BPM.Mvc.Actions;
using Fennorix.BPM.Mvc.Base;
using Fennorix.BPM.Mvc.Models;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Binders;
using Fennorix.BPM.Mvc.Site.Extensions;
using Fennorix.BPM.Mvc.Site.Handlers;
using Fennorix.BPM.Mvc.Site.ViewModels;
using Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates;
using Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates.WorkletProperties;
using Fennorix.BusinessLayer.Messages;
using Fennorix.BusinessLayer.Models;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Web.Mvc;
using Newtonsoft.Json;
using Fennorix.Bpmn.Utils;
using Fennorix.Mvc.Actions;
using Fennorix.DataSource.Configuration;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    public partial class TemplatesController : BPMController
    {
        /// <summary>
        /// Loads the package from the solution tree and refreshes the view.
        /// </summary>
        /// <param name="packageId">The package unique Id.</param>
        /// <param name="itemId">The item unique Id.</param>
        /// <param name="subItemId">The sub item unique Id.</param>
        /// <param name="canToken">The cancellation token.</param>
        /// <returns>ActionResult.</returns>
        [ToolOperationAuthorize(ToolOperation.Templates)]
        [HttpGet]
        public async Task<ActionResult> LoadPackageFromSolutionTree(Guid? packageId = null, Guid? itemId = null, Guid? subItemId = null, CancellationToken canToken = default)
        {
            // The request's own token and the client-disconnect token are combined, so either one
            // stops the package load.
            var cancellationToken = LinkCancellationAndDisconnectedToken(canToken);
            var package = await PackageActions.GetPackageTempModel(packageId, itemId, subItemId, cancellationToken);

            // A package is editable only while the current user holds its checkout; otherwise the
            // worklet list is shown read-only.
            var packageIsReadOnly = !await PackageActions.IsPackageCheckedOutByUser(package.Id);
            return PartialView(_emptyView, new TemplateWorkletListTab(package.Worklets, package.Id, packageIsReadOnly, package));
        }

        /// <summary>
        /// Loads the template worklet list of the package.
        /// </summary>
        /// <param name="packageId">The package unique Id.</param>
        /// <param name="isReadOnly">Whether the list is shown in read only mode.</param>
        /// <returns>ActionResult.</returns>
        public async Task<ActionResult> LoadTemplateWorkletList(Guid packageId, bool isReadOnly)
        {
            // A client-sent false is never trusted on its own: the list stays read-only unless the
            // current user holds the checkout.
            isReadOnly = isReadOnly || !await PackageActions.IsPackageCheckedOutByUser(packageId);
            // The worklets come from the request body, not from storage, so the list reflects
            // whatever the client currently holds.
            var worklets = Deserialize<List<TemplateWorkletModel>>();
            return PartialView(_emptyView, new TemplateWorkletListTab(worklets, packageId, isReadOnly, null));
        }

        /// <summary>
        /// Loads the template worklet.
        /// </summary>
        /// <param name="packageId">The package unique Id.</param>
        /// <param name="isReadOnly">Whether the worklet is shown in read only mode.</param>
        /// <returns>ActionResult.</returns>
        [ToolOperationAuthorize(ToolOperation.Templates)]
        public async Task<ActionResult> LoadTemplateWorklet(Guid packageId, bool? isReadOnly = null)
        {
            var templateWorklet = Deserialize<TemplateWorkletModel>();
            // With no worklet in the request, a new one with a fresh Id is shown, which is how a
            // blank worklet is created.
            var worklet = templateWorklet ?? new TemplateWorkletModel { Id = Guid.NewGuid() };
            // A null isReadOnly counts as false, so the checkout check below decides.
            var readonlyMode = isReadOnly.HasValue && isReadOnly.Value;
            if (!readonlyMode)
            {
                // The caller may only make the view stricter; it is writable only when the user
                // has the package checked out.
                readonlyMode = !await PackageActions.IsPackageCheckedOutByUser(packageId);
            }
            if (readonlyMode)
            {
                worklet.SetReadOnlyMode();
            }

            return PartialView(worklet);
        }

        public async Task<ActionResult> LoadIntegrationComponentSettingDialogAsync()
        {
            // Only article components that declare a design view have settings to edit, so the
            // others are left out.
            var articleComponentWithSettings = BackendActions.GetAvailableIntegrationComponents(IntegrationComponentType.Article).Where(e => !string.IsNullOrEmpty(e.DesignViewName));
            var componentList = articleComponentWithSettings.Select(e => new IntegrationComponentDescriptorViewModel() { Id = e.Id, FriendlyName = e.FriendlyName }).ToList();
            
            // The work is synchronous; Task.FromResult only fits the async signature. The list is
            // sorted by friendly name for display.
            return await Task.FromResult(PartialView(componentList.OrderBy(e=>e.FriendlyName)));
        }
    }
}
