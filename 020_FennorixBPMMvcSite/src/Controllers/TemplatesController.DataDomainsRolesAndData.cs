/*
 * Builds the partial views for a template's data domains, roles, data, stages and parameters, each
 * as a list tab or as a single-item edit panel. The list actions that take template, version and
 * element ids load a package model through PackageActions and lock editing unless its
 * CheckoutStatus is CheckedOut. The ...Edit actions and StageList rebuild the tab from the posted
 * or stored values. They ask PackageActions whether the current user holds the template's
 * check-out. The panel actions read the item from the Keys.Model value, create a new item owned by
 * the template when none is present, and switch the panel to read-only mode when asked to or when
 * the user lacks the check-out.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Fennorix.BPM.Mvc.Site.ViewModels.Panels;
using Fennorix.BPM.Mvc.Site.ViewModels.Tabs;
using Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates;
using Fennorix.Common;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Qframework.Web.Mvc;
using System.Threading;
using System.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    public partial class TemplatesController : BPMController
    {
        public async Task<ActionResult> DataDomainList(
            Guid? templateId,
            Guid? versionId,
            Guid? elementId,
            CancellationToken cancellationToken)
        {
            // The linked token is passed to the package load, so that load can be cancelled.
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);
            var package = await this.PackageActions.GetPackageTempModel(templateId, versionId, elementId, cancellationToken);

            // Any status other than CheckedOut locks the tab, whoever holds the check-out.
            var disabled = package.CheckoutStatus != CheckoutStatus.CheckedOut;

            var viewModel = new TemplateDataDomainListTab(package.DataDomains, package.Id, disabled, package);

            return PartialView(PartialViews.Tab, viewModel);
        }

        public async Task<ActionResult> ParameterPanel(
            Guid templateId,
            bool? readOnly)
        {
            // When no value is present, a new parameter is made with a fresh id, and the template
            // becomes its container. Unlike the other panels, no new-item flag is passed to this
            // panel.
            var parameter = this.Deserialize<TemplateParameterModel>(Keys.Model, TypeNameHandling.None, DateParseHandling.DateTime);
            if (parameter == null)
            {
                parameter = new TemplateParameterModel();
                parameter.Id = Guid.NewGuid();
                parameter.ContainerId = templateId;
            }

            // The panel receives the caller's flag first, but the check below can still force
            // read-only mode. For example, if readOnly is null and another user holds the
            // check-out, isReadOnly becomes true.
            var panel = new TemplateParameterPanel(parameter, readOnly.GetValueOrDefault());

            var isReadOnly = readOnly.HasValue && readOnly.Value;
            if (!isReadOnly)
            {
                // This runs only when the caller did not already ask for read-only mode, so an
                // explicit true skips the package lookup.
                isReadOnly = !await this.PackageActions.IsPackageCheckedOutByUser(templateId);
            }

            if (isReadOnly)
            {
                panel.SetReadOnlyMode();
            }

            return PartialView(PartialViews.Panel, panel);
        }

        public async Task<ActionResult> DataDomainPanel(
            Guid templateId,
            DataDomainModel dataDomain,
            bool? readOnly)
        {
            // The bound dataDomain argument is replaced here, so only the Keys.Model value decides
            // whether an existing domain is edited or a new one is created.
            dataDomain = this.Deserialize<DataDomainModel>(Keys.Model, TypeNameHandling.None, DateParseHandling.DateTime);

            var isNew = false;
            DataDomainModel model;
            if (dataDomain == null)
            {
                model = new DataDomainModel { Id = Guid.NewGuid(), ContainerId = templateId };
                isNew = true;
            }
            else
            {
                model = dataDomain;
            }

            // isNew tells the panel that the model was created here and not loaded from the posted
            // value.
            var panel = new TemplateDataDomainPanel(model, readOnly.GetValueOrDefault(), isNew);

            var isReadOnly = readOnly.HasValue && readOnly.Value;
            if (!isReadOnly)
            {
                isReadOnly = !await this.PackageActions.IsPackageCheckedOutByUser(templateId);
            }

            if (isReadOnly)
            {
                panel.SetReadOnlyMode();
            }

            return PartialView(PartialViews.Panel, panel);
        }

        public async Task<ActionResult> RoleList(
            Guid? templateId,
            Guid? versionId,
            Guid? elementId,
            CancellationToken cancellationToken)
        {
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);
            var package = await this.PackageActions.GetPackageTempModel(templateId, versionId, elementId, cancellationToken);

            var disabled = package.CheckoutStatus != CheckoutStatus.CheckedOut;

            var viewModel = new TemplateRoleListTab(package.Roles, package.Id, disabled, package);

            return PartialView(PartialViews.Tab, viewModel);
        }

        public async Task<ActionResult> RoleListEdit(
            Guid templateId,
            bool disabled)
        {
            // Because of the short-circuit, a disabled request never queries the check-out state.
            var isCheckedoutOrDisabled = disabled ||
                !await this.PackageActions.IsPackageCheckedOutByUser(templateId);

            // When there is no Keys.Roles value, the roles are null rather than an empty list, and
            // the tab gets no package model.
            var roles = this.Get(Keys.Roles) != null
                ? this.Deserialize<List<TemplateRoleModel>>(Keys.Roles, TypeNameHandling.None, DateParseHandling.DateTime)
                : null;

            var viewModel = new TemplateRoleListTab(roles, templateId, isCheckedoutOrDisabled, null);

            return PartialView(PartialViews.Tab, viewModel);
        }

        public async Task<ActionResult> DataListEdit(
            Guid templateId,
            List<TemplateDataModel> data,
            bool disabled)
        {
            // The data list comes from model binding, not from a Keys value, and the same
            // short-circuit rule applies to the check-out query.
            var isCheckedoutOrDisabled = disabled ||
                !await this.PackageActions.IsPackageCheckedOutByUser(templateId);

            var viewModel = new TemplateDataListTab(data, templateId, isCheckedoutOrDisabled, null);

            return PartialView(PartialViews.Tab, viewModel);
        }

        public async Task<ActionResult> DataList(
            Guid? templateId,
            Guid? versionId,
            Guid? elementId,
            CancellationToken cancellationToken)
        {
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);
            var package = await this.PackageActions.GetPackageTempModel(templateId, versionId, elementId, cancellationToken);

            var disabled = package.CheckoutStatus != CheckoutStatus.CheckedOut;

            var viewModel = new TemplateDataListTab(package.Data, package.Id, disabled, package);

            return PartialView(PartialViews.Tab, viewModel);
        }

        public async Task<ActionResult> RolePanel(
            Guid templateId,
            TemplateRoleModel role,
            bool? readOnly)
        {
            // As in DataDomainPanel, the bound role argument is replaced by the Keys.Model value.
            role = this.Deserialize<TemplateRoleModel>(Keys.Model, TypeNameHandling.None, DateParseHandling.DateTime);

            var isNew = false;
            TemplateRoleModel model;
            if (role == null)
            {
                model = new TemplateRoleModel();
                model.Id = Guid.NewGuid();
                model.ContainerId = templateId;
                isNew = true;
            }
            else
            {
                model = role;
            }

            // A null readOnly counts as false here. Read-only mode can still be set by the
            // check-out check below.
            var panel = new TemplateRolePanel(model, readOnly.GetValueOrDefault(), isNew);

            var isReadOnly = readOnly.HasValue && readOnly.Value;
            if (!isReadOnly)
            {
                isReadOnly = !await this.PackageActions.IsPackageCheckedOutByUser(templateId);
            }

            if (isReadOnly)
            {
                panel.SetReadOnlyMode();
            }

            return PartialView(PartialViews.Panel, panel);
        }

        public async Task<ActionResult> StageList(
            Guid templateId,
            List<TemplateStageModel> stages,
            bool disabled = false,
            Guid? parentId = null)
        {
            // An explicit disabled value wins; otherwise, the tab is editable only when the
            // current user holds the check-out.
            var isCheckedoutOrDisabled = disabled ||
                !await this.PackageActions.IsPackageCheckedOutByUser(templateId);

            // With no stages posted, the template's own.
            stages = stages ?? await this.PackageActions.GetTemplateStages(null, templateId);

            // When parentId is missing, Guid.Empty is passed to the tab.
            var viewModel = new StageListTab(
                stages,
                templateId,
                isCheckedoutOrDisabled,
                null,
                parentId.GetValueOrDefault());

            return PartialView(PartialViews.Tab, viewModel);
        }
    }
}
