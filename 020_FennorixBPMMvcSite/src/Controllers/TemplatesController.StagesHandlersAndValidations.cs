/*
 * These actions render the side panels and list tabs for a template's stages, data items, event
 * handlers and validations. Each panel action ignores its bound model and rebuilds it from the
 * value posted under _MODEL. When nothing was posted, it creates a new model with a fresh Id and
 * the package as its container. A panel goes read-only when the caller asks for it or when
 * IsPackageCheckedOutByUser returns false. A tab loaded from the server goes read-only when the
 * working copy's status is not CheckedOut.
 */
using Newtonsoft.Json;
using Fennorix.BPM.Messages.Requests.Templates;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Models.SolutionTree.Packages;
using Fennorix.BPM.Mvc.Site.ActionResults;
using Fennorix.BPM.Mvc.Site.ViewModels;
using Fennorix.BPM.Mvc.Site.ViewModels.Panels;
using Fennorix.BPM.Mvc.Site.ViewModels.Tabs;
using Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates;
using Fennorix.Common;
using Qframework.Web.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    public partial class TemplatesController: BPMController
    {
        [HttpPost]
        public async Task<ActionResult> StageDetailsPanel(TemplateStageModel stage, Guid packageId, bool? isReadOnly = null)
        {
            // The bound stage is overwritten. Auto type name handling keeps derived model types,
            // and DateParseHandling.None leaves date-like strings unparsed, unlike the other
            // panels, which parse them to DateTime.
            stage = this.Deserialize<TemplateStageModel>(_MODEL, TypeNameHandling.Auto, DateParseHandling.None);
            // Captured before the null fallback, because the time fix-up below must apply only to
            // a posted stage, never to a newly created one.
            var stored = stage != null;

            stage = stage ?? new TemplateStageModel()
            {
                Id = Guid.NewGuid(),
                ContainerId = packageId
            };

            var viewModel = new TemplateStagePanel(stage, isReadOnly.GetValueOrDefault());
            // a stored stage's time that is none reads back blank, not as a new stage's default
            foreach (var time in viewModel.Properties.OfType<Fennorix.BPM.Mvc.Models.CustomProperties.TimeInfoPropertyModel>())
                if (stored && (time.Name == GlobalizationKeys.ExpectedTime ? stage.ExpectedTime : stage.MaximumTime) == null) time.TimeInfo = null;

            // When isReadOnly is true the checkout call is skipped by short-circuiting. With null
            // or false, only the checkout result decides.
            if (isReadOnly == true || !await PackageActions.IsPackageCheckedOutByUser(packageId))
            {
                viewModel.SetReadOnlyMode();
            }

            return PartialView(_PANEL_PARTIALVIEW_NAME, viewModel);
        }

        [HttpPost]
        public async Task<ActionResult> TemplateDataPanel(TemplateDataModel templateData, Guid packageId, bool? isReadOnly = null)
        {
            templateData = this.Deserialize<TemplateDataModel>(_MODEL, TypeNameHandling.Auto, DateParseHandling.DateTime);

            // Passed to the panel so it can treat a freshly created data item differently from a
            // posted one.
            var isNew = false;

            if (templateData == null)
            {
                templateData = new TemplateDataModel()
                {
                    Id = Guid.NewGuid(),
                    ContainerId= packageId
                };
                isNew = true;
            }

            var viewModel = new TemplateDataPanel(templateData, isReadOnly.GetValueOrDefault(), isNew);
            // the domain is one of the working copy's domains, offered as the list's options
            var domains = (await PackageActions.GetPackageTemp(packageId)).DataDomains;
            ((Qframework.Web.Mvc.Models.InteractionItemModel)viewModel.Properties.Find(p => p.Name == "DataDomainId")).ListOptions = domains.ConvertAll(d => new SelectListItem { Value = d.Id.ToString(), Text = d.Name });

            // Runs after the options are filled, so a read-only panel still shows the chosen
            // domain's name.
            if (isReadOnly == true || !await PackageActions.IsPackageCheckedOutByUser(packageId))
            {
                viewModel.SetReadOnlyMode();
            }

            return PartialView(_PANEL_PARTIALVIEW_NAME, viewModel);
        }

        [HttpPost]
        public async Task<ActionResult> TemplateEventHandlerPanel(TemplateEventHandlerModel eventHandler, Guid packageId, bool? isReadOnly = null)
        {
            eventHandler = this.Deserialize<TemplateEventHandlerModel>(_MODEL, TypeNameHandling.Auto, DateParseHandling.DateTime);

            // Same fallback as the stage panel: a new handler gets a fresh Id and belongs to
            // packageId.
            eventHandler = eventHandler ?? new TemplateEventHandlerModel()
            {
                Id = Guid.NewGuid(),
                ContainerId = packageId
            };

            var viewModel = new TemplateEventHandlerPanel(eventHandler, isReadOnly.GetValueOrDefault());

            if (isReadOnly == true || !await PackageActions.IsPackageCheckedOutByUser(packageId))
            {
                viewModel.SetReadOnlyMode();
            }

            return PartialView(_PANEL_PARTIALVIEW_NAME, viewModel);
        }

        [HttpPost]
        public async Task<ActionResult> TemplateValidationPanel(TemplateValidationModel validation, Guid packageId, bool? isReadOnly = null)
        {
            validation = this.Deserialize<TemplateValidationModel>(_MODEL, TypeNameHandling.Auto, DateParseHandling.DateTime);

            // Same fallback: a new validation gets a fresh Id and belongs to packageId.
            validation = validation ?? new TemplateValidationModel()
            {
                Id = Guid.NewGuid(),
                ContainerId = packageId
            };

            var viewModel = new TemplateValidationPanel(validation, isReadOnly.GetValueOrDefault());

            if (isReadOnly == true || !await PackageActions.IsPackageCheckedOutByUser(packageId))
            {
                viewModel.SetReadOnlyMode();
            }

            return PartialView(_PANEL_PARTIALVIEW_NAME, viewModel);
        }

        [HttpPost]
        public async Task<ActionResult> StageListTab(Guid tempTemplateId, CancellationToken ct = default(CancellationToken))
        {
            // The linked token goes to the template load so that the work can be cancelled through
            // it.
            CancellationToken linkedToken = LinkCancellationAndDisconnectedToken(ct);
            var package = await PackageActions.GetTemplateTemp(tempTemplateId, linkedToken);
            // Any status other than CheckedOut makes the stage list read-only.
            bool isReadOnly = package.CheckoutStatus != CheckoutStatus.CheckedOut;
            var viewModel = new StageListTab(package.Stages, package.Id,  isReadOnly, package, package.StageCalendarId);
            return PartialView(_TAB_PARTIALVIEW_NAME, viewModel);
        }

        [HttpPost]
        public async Task<ActionResult> TemplateEventHandlerListTab(Guid? packageId = null, Guid? templateId = null, Guid? tempTemplateId = null, CancellationToken ct = default(CancellationToken))
        {
            CancellationToken linkedToken = LinkCancellationAndDisconnectedToken(ct);
            // Whichever of the three optional ids is supplied is passed through, and
            // GetPackageTempModel resolves the working copy from them.
            var package = await PackageActions.GetPackageTempModel(packageId, templateId, tempTemplateId, linkedToken);
            bool isReadOnly = package.CheckoutStatus != CheckoutStatus.CheckedOut;
            var viewModel = new TemplateEventHandlerListTab(package.EventHandlers, package.Id, isReadOnly, package);
            return PartialView(_TAB_PARTIALVIEW_NAME, viewModel);
        }

        [HttpPost]
        [ActionName("TemplateEventHandlerListEdit")]
        public async Task<ActionResult> TemplateEventHandlerListTab(Guid packageId, bool changed = false)
        {
            // The value fills the constructor slot that the loading overload uses for read-only
            // state. It is true when the client reports changes or the package is not checked out
            // by the user.
            bool hasChangesForce = changed || !await PackageActions.IsPackageCheckedOutByUser(packageId);

            // The handler list comes from the posted _TEMPLATE_EVENT_HANDLERS value rather than
            // from model binding, with type names kept so derived handler types survive.
            var eventHandlers = this.Deserialize<List<TemplateEventHandlerModel>>(_TEMPLATE_EVENT_HANDLERS, TypeNameHandling.Auto, DateParseHandling.DateTime);

            // The package argument is null because the list is rebuilt from the request instead of
            // being loaded from the working copy.
            var viewModel = new TemplateEventHandlerListTab(eventHandlers, packageId, hasChangesForce, null);
            return PartialView(_TAB_PARTIALVIEW_NAME, viewModel);
        }

        [HttpPost]
        public async Task<ActionResult> TemplateValidationListTab(Guid? packageId = null, Guid? templateId = null, Guid? tempTemplateId = null, CancellationToken ct = default(CancellationToken))
        {
            CancellationToken linkedToken = LinkCancellationAndDisconnectedToken(ct);
            var package = await PackageActions.GetPackageTempModel(packageId, templateId, tempTemplateId, linkedToken);
            bool isReadOnly = package.CheckoutStatus != CheckoutStatus.CheckedOut;
            var viewModel = new TemplateValidationListTab(package.Validations, package.Id, isReadOnly, package);
            return PartialView(_TAB_PARTIALVIEW_NAME, viewModel);
        }

        [HttpPost]
        [ActionName("TemplateValidationListEdit")]
        public async Task<ActionResult> TemplateValidationListTab(Guid packageId, List<TemplateValidationModel> validations, bool changed = false)
        {
            // Same rule as the handler edit action: client-reported changes or a package not
            // checked out by the user set this flag.
            bool hasChangesForce = changed || !await PackageActions.IsPackageCheckedOutByUser(packageId);

            // Unlike the handler edit action, validations come straight from model binding, and no
            // package model is passed.
            var viewModel = new TemplateValidationListTab(validations, packageId, hasChangesForce, null);
            return PartialView(_TAB_PARTIALVIEW_NAME, viewModel);
        }
    }
}
