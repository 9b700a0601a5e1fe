/*
 * Renders partial views for a template package's bots, integrations, custom forms, flow event
 * handlers, flow form and integration operations. The list actions get their items in one of two
 * ways: the ListBot and ListIntegrations forms load the package's temporary model from a version,
 * process or flow id, and the "2" variants take the lists straight from the request. Either way
 * they wrap the items in a tab model and render it with the same bot-list panel view. The
 * single-item actions read their model from the request through ControllersHelper.Deserialize and
 * build a panel. They switch that panel to read-only mode when the caller asks for it or when the
 * package's checkout state forbids editing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Web.Mvc;
using System.Web.UI;
using System.Threading.Tasks;

using Qframework.Web.Mvc;

using Newtonsoft.Json;
using BundleTransformer.Core.Helpers;

using Fennorix.Common;
using Fennorix.BPM;
using Fennorix.BPM.Mvc;
using Fennorix.BPM.Mvc.Models;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.ViewModels;
using Fennorix.BPM.Mvc.Site.ViewModels.Controls;
using Fennorix.BPM.Mvc.Site.ViewModels.Creators;
using Fennorix.BPM.Mvc.Site.ViewModels.Panels;
using Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates;
using Fennorix.BusinessLayer.Messages.Bpmn;

using Fennorix.Export.Messages;
using Fennorix.Steps.Configuration;
using Fennorix.BusinessLayer.Models;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
	public partial class TemplatesController : BPMController
	{
		#region ListBot
		public async Task<ActionResult> ListBot(Guid? versionId = null, Guid? processId = null, Guid? flowId = null, CancellationToken ct = default(CancellationToken))
		{
			ct = LinkCancellationAndDisconnectedToken(ct);
			var data = await PackageActions.GetPackageTempModel(versionId, processId, flowId, ct);
			// The third argument is true whenever the package is not in the CheckedOut state.
			var tab = new TemplateBotListTab(data.Bots, data.Id, data.CheckoutStatus != CheckoutStatus.CheckedOut, data);

			return PartialView("Panels/TemplateBotListPanel", tab);
		}

		public async Task<ActionResult> ListBot2(List<BotModel> bots, Guid pid, bool isPackageCheckedOutByUser = false)
		{
			// The flag ends up true if the caller passed true or the current user does not hold
			// the checkout. When the caller passes true, the || short-circuits and the checkout
			// lookup is skipped.
			isPackageCheckedOutByUser = isPackageCheckedOutByUser || !(await PackageActions.IsPackageCheckedOutByUser(pid));
			var tab = new TemplateBotListTab(bots, pid, isPackageCheckedOutByUser);

			return PartialView("Panels/TemplateBotListPanel", tab);
		}
		#endregion ListBot

		#region ListIntegrations
		public async Task<ActionResult> ListIntegrations(Guid? versionId = null, Guid? processId = null, Guid? flowId = null, CancellationToken ct = default(CancellationToken))
		{
			ct = LinkCancellationAndDisconnectedToken(ct);
			var version = await PackageActions.GetPackageTempModel(versionId, processId, flowId, ct);
			// The flag is true for a checked-in package without any lookup. Otherwise it is true
			// when the current user does not hold the checkout.
			var isPackageCheckedOutByUser = version.CheckoutStatus == CheckoutStatus.CheckedIn || !(await PackageActions.IsPackageCheckedOutByUser(version.Id));
			var model = new TemplateIntegrationListTab(version.Integrations, version.Id, isPackageCheckedOutByUser, version);
			return PartialView("Panels/TemplateBotListPanel", model);
		}

		public async Task<ActionResult> ListIntegrations2(List<TemplateIntegrationModel> integrations, Guid pid, bool isPackageCheckedOutByUser = false)
		{
			isPackageCheckedOutByUser = isPackageCheckedOutByUser || !(await PackageActions.IsPackageCheckedOutByUser(pid));
			var model = new TemplateIntegrationListTab(integrations, pid, isPackageCheckedOutByUser);
			return PartialView("Panels/TemplateBotListPanel", model);
		}
		#endregion ListIntegrations

		public async Task<ActionResult> GetBot(BotModel data = null, Guid containerId = default(Guid), bool? isReadOnly = null)
		{
			// The data parameter is always overwritten by the model deserialized from the request,
			// so model binding has no effect on it.
			data = ControllersHelper.Deserialize<BotModel>(this);
			// With no posted bot, a blank one is created with a fresh id and placed in the given
			// container.
			if (data == null)
			{
				data = new BotModel();
				data.Id = Guid.NewGuid();
				data.ContainerId = containerId;
			}
			var panel = new TemplateBotPanel(data, isReadOnly.GetValueOrDefault());

			// An explicit isReadOnly of true skips the checkout lookup, since the panel was
			// already built read-only. When isReadOnly is null or false, the current user's
			// checkout of containerId decides.
			if (!isReadOnly.HasValue || !isReadOnly.Value)
			{
				if (!(await PackageActions.IsPackageCheckedOutByUser(containerId)))
					panel.SetReadOnlyMode();
			}

			return PartialView(PANEL_VIEW_PATH, panel);
		}

		#region ListCustomForm
		public async Task<ActionResult> ListCustomForm2(List<TemplateCustomFormModel> customForms, Guid pid, bool isPackageCheckedOutByUser = false)
		{
			isPackageCheckedOutByUser = isPackageCheckedOutByUser || !(await PackageActions.IsPackageCheckedOutByUser(pid));
			var tab = new TemplateCustomFormListTab(customForms, pid, isPackageCheckedOutByUser);

			return PartialView("Panels/TemplateBotListPanel", tab);
		}
		#endregion ListCustomForm

		public async Task<ActionResult> GetFlow(bool isReadOnly = false)
		{
			var data = ControllersHelper.Deserialize<TemplateVersionModel>(this);
			var panel = new FlowEventHandlersPanel(data);
			// Read-only if requested or if the current user does not hold the checkout of the
			// posted version's id.
			if (isReadOnly || !(await PackageActions.IsPackageCheckedOutByUser(data.Id)))
				panel.SetReadOnlyMode();
			return PartialView(PANEL_VIEW_PATH, panel);
		}

		public async Task<ActionResult> GetForm(bool isReadOnly = false)
		{
			var data = ControllersHelper.Deserialize<TemplateVersionModel>(this);
			// Stored configuration is fetched only when the posted model lacks an edit-form
			// config. The edit config is then always replaced, while an already posted
			// FlowFormConfig is kept.
			if (data.FlowEditFormConfig == null)
			{
				var saveData = await PackageActions.GetTemplateVersionGraphInfo(data.TemplateId, data.Id);
				data.FlowEditFormConfig = saveData.FlowEditFormConfig;
				if (data.FlowFormConfig == null)
					data.FlowFormConfig = saveData.FlowFormConfig;
			}
			var panel = new FlowFormPanel(data, false);
			// Unlike GetFlow, this uses the checkout status carried in the posted model and makes
			// no server lookup.
			if (isReadOnly || data.CheckoutStatus != CheckoutStatus.CheckedOut)
				panel.SetReadOnlyMode();
			return PartialView(PANEL_VIEW_PATH, panel);
		}

		public async Task<ActionResult> GetIntegration(bool show_empty_boxes = false)
		{
			var data = ControllersHelper.Deserialize<TemplateIntegrationModel>(this);
			var integrationOperation = new TemplateIntegrationOperationViewModel()
			{
				Operation = data.Operation,
				TemplateIntegrationId = data.Id
			};
			// Both parameter lists are merged into one id list so that a single descriptor lookup
			// serves them. Unset data source items (Guid.Empty) are dropped first.
			var inParameterItemIds = data.Operation.InParameters.Select(x => x.DataSourceItemId).ToList();
			var outParameterItemIds = data.Operation.OutParameters.Select(x => x.DataSourceItemId).ToList();
			var globalIds = new List<Guid>();
			globalIds.AddRange(inParameterItemIds);
			globalIds.AddRange(outParameterItemIds);
			globalIds.RemoveAll(a => a == Guid.Empty);
			var items = await ClientActions.GetIntegrationComponentDescriptorByIds(globalIds);
			// The results are split back by membership. For example, with in-ids [A, Empty] and
			// out-ids [B], the lookup gets [A, B], ListIn holds A and ListOut holds B. An id used
			// on both sides appears in both lists.
			var listIn = items.Where(x => inParameterItemIds.Contains(x.Id)).ToList();
			var listOut = items.Where(x => outParameterItemIds.Contains(x.Id)).ToList();
			integrationOperation.ListIn = listIn.Select(x => new IntegrationComponentDescriptorViewModel(x)).ToList();
			integrationOperation.ListOut = listOut.Select(x => new IntegrationComponentDescriptorViewModel(x)).ToList();
			var panel = new TemplateIntegrationOperationPanel(integrationOperation, show_empty_boxes);
			return PartialView("Controls/TemplateIntegrationOperationPanel", panel);
		}
	}
}
