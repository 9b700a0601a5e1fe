/*
 * Serves the partial views used while editing templates: panels for integration operations, custom
 * forms and integrations, and tabs listing template parameters, custom forms and data domains.
 * Most actions settle read-only mode the same way. A caller's read-only request is honoured as
 * given; otherwise the package becomes read-only unless PackageActions reports it checked out by
 * the current user. The custom form and integration panels take their model from the serialized
 * "data" request value and build a blank one when none is sent. The list tabs that accept optional
 * package, folder or container ids first resolve a package model, using a token linked to client
 * disconnection.
 */
using Fennorix.BPM.Mvc.Actions;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.ViewModels;
using Fennorix.BPM.Mvc.Site.ViewModels.Panels.Template;
using Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates;
using Fennorix.Bpmn.Design.Utils;
using Fennorix.BusinessLayer.Models;
using Fennorix.BusinessLayer.Models.BpmApi;
using Fennorix.BusinessLayer.Models.BpmApi.ProcessesSearch;
using Fennorix.Common;
using Fennorix.Common.Actions.OperationResultActions;
using Fennorix.Common.Exceptions;
using Fennorix.DataSource.Design.Data.Models.Api.Requests.Folder;
using Fennorix.DataSource.Design.Data.Models.Api.Requests.Package;
using Fennorix.DataSource.Design.Data.Models.Api.Responses.Folder;
using Fennorix.DataSource.Design.Data.Models.Api.Responses.Package;
using Fennorix.DataSource.Design.Data.Models.Entities.Folder;
using Fennorix.DataSource.Design.Data.Models.Entities.Package;
using Fennorix.DataSource.Design.Data.Models.Entities.Process;
using Fennorix.Domain.Design.Action;
using Fennorix.Export.Messages;
using Fennorix.Schema;
using Fennorix.Shared.Mvc.Site;
using Fennorix.Steps.Configuration.Steps.Bpm;
using Fennorix.Steps.Configuration.Steps.Commons;
using Qframework.Common.Exceptions;
using Qframework.Common.TypeHandling;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Filters;
using Qframework.Web.Mvc.Html.Controls;
using Qframework.Web.Mvc.Html.Controls.Buttons;
using Qframework.Web.Mvc.Html.Controls.Calendars;
using Qframework.Web.Mvc.Html.Controls.Combos;
using Qframework.Web.Mvc.Html.Controls.Notifications;
using Qframework.Web.Mvc.Html.Controls.Tabs;
using Qframework.Web.Mvc.Permissions;
using Qframework.Web.Mvc.Rest;
using Qframework.Web.Mvc.Rest.Actions;
using Qframework.Web.Mvc.Rest.ActionArgs;
using Qframework.Web.Mvc.Rest.ActionResults;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mime;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Fennorix.Common.Operations;
using Qframework.Common;
using Fennorix.BPM.Mvc.Actions.ViewProcessActions;
using Fennorix.BPM.Mvc.Header;
using Fennorix.BPM.Mvc.Models;
using Fennorix.BPM.Mvc.Models.Metadata;
using Fennorix.BPM.Mvc.Site.Actions;
using Fennorix.BPM.Mvc.Site.Actions.ActionData;
using Fennorix.BPM.Mvc.Site.ViewModels.PopupLists;
using Fennorix.Bpmn.Design.Data.Models.Api.Responses.BPM;
using Fennorix.DataSource.Design.Data.Models.Api.Requests.Adapter;
using Fennorix.DataSource.Design.Data.Models.Api.Requests.Connections;
using Fennorix.DataSource.Design.Data.Models.Api.Responses.Adapter;
using Fennorix.DataSource.Design.Data.Models.Api.Responses.Connections;
using Fennorix.DataSource.Design.Data.Models.Entities.Package.PackageContainer;
using Fennorix.Domain.Design.Management;
using Fennorix.Steps.Configuration.Steps.Integration;
using Qframework.Web.Mvc.Html.Controls.Texts;
using Fennorix.BPM.Mvc.Site.ViewModels.Panels;
using Fennorix.BPM.Mvc.Site.ViewModels.Panels.TemplateCompareChanges;
using Fennorix.BPM.Mvc.States;
using Fennorix.Shared.Mvc.Site.Helpers;
using Fennorix.Bpmn.Design.Data.Actions;
using Fennorix.DataSource.Design.Data.Models.Api.Requests.Domains;
using Fennorix.DataSource.Design.Data.Models.Api.Responses.Domains;
using Fennorix.BusinessLayer.Messages.BpmApi.Responses.ProcessExport;
using Fennorix.Export.Messages.Entities.Context;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    public partial class TemplatesController : BPMController
    {

        /// <summary>
        /// A null model renders the operation picker; a supplied model renders the code panel for
        /// that operation. Both branches use the same partial view name.
        /// </summary>
        public async Task<ActionResult> IntegrationOperation(TemplateIntegrationOperationViewModel model, bool isReadOnly = false)
        {
            if (model == null)
            {
                var list = new List<IntegrationComponentDescriptorViewModel>();
                // The picker lists only component classes whose IsOperation is true, wrapped in
                // view models and sorted by display name.
                List<IntegrationComponentDescriptorModel> response = await IntegrationActions.GetIntegrationComponentClasses();

                list.AddRange(
                    response
                        .Where(t => t.Properties.IsOperation == true)
                        .Select(item => new IntegrationComponentDescriptorViewModel(item))
                        .OrderBy(i => i.DisplayName)
                        .ToList());

                var panel = new TemplateIntegrationOperationPanel(new TemplateIntegrationOperationViewModel { IntegrationComponentList = list });
                return this.PartialView(Panels.TemplateIntegrationOperationPanel, panel);
            }
            else
            {
                var panel = new TemplateIntegrationOperationCodePanel(model);
                // Read-only here follows the caller's flag alone; unlike the other actions, no
                // checkout lookup is made.
                if (isReadOnly)
                {
                    panel.SetReadOnlyMode();
                }
                return this.PartialView(Panels.TemplateIntegrationOperationPanel, panel);
            }
        }
        /// <summary>
        /// A true isReadOnly skips the checkout lookup. A false one turns true when the package is
        /// not checked out by the current user, e.g. false plus not checked out gives a read-only
        /// tab.
        /// </summary>
        public async Task<ActionResult> TemplateParameterListTab(Guid packageId, bool isReadOnly = false)
        {
            if (!isReadOnly)
            {
                isReadOnly = !(await PackageActions.IsPackageCheckedOutByUser(packageId));
            }

            var tab = new TemplateParameterListTab(this.OperatorId(), packageId, isReadOnly, null);

            return this.PartialView(Tabs.TemplateParameterListTab, tab);
        }

        public async Task<ActionResult> TemplateCustomFormPanel(
            TemplateCustomFormModel model, Guid containerId, bool? isReadOnly)
        {

            // The bound model argument is replaced by whatever deserializes from the "data"
            // request value. A missing value gives a fresh model with a new Id and the given
            // containerId.
            model = this.Deserialize<TemplateCustomFormModel>("data");

            if (model == null)
            {
                model = new TemplateCustomFormModel();
                model.Id = Guid.NewGuid();
                model.ContainerId = containerId;
            }

            var showProperties = BackendActions.ShowWebFormsProperties;
            // The panel is built with the caller's flag, with null treated as false, before the
            // checkout lookup. That lookup can only make the panel read-only later, through
            // SetReadOnlyMode.
            var panel = new TemplateCustomFormPanel(model, isReadOnly ?? false, showProperties);

            // Example: isReadOnly is null and the package is not checked out by the user, so
            // isReadOnly becomes true and the panel is switched to read-only below.
            if (isReadOnly == null || !isReadOnly.Value)
            {
                isReadOnly = !(await PackageActions.IsPackageCheckedOutByUser(containerId));
            }

            if (isReadOnly != null && isReadOnly.Value)
            {
                panel.SetReadOnlyMode();
            }

            // The custom form panel is rendered under the integration operation panel's view name.
            return this.PartialView(Panels.TemplateIntegrationOperationPanel, panel);
        }

        public async Task<ActionResult> TemplateCustomFormListTab(Guid? packageId, CancellationToken cancellationToken, Guid? folderId = null, Guid? packageContainerId = null)
        {
            // Linking lets the package load stop when either the request token or the
            // client-disconnect signal is cancelled.
            var token = LinkCancellationAndDisconnectedToken(cancellationToken);
            // The package can be located by packageId, folderId or packageContainerId. The
            // resolved model's Id is used afterwards, since packageId itself may be null.
            PackageBaseModel packageModel = await PackageActions.GetPackageTempModel(packageId, folderId, packageContainerId, token);

            // A checked-in package is read-only without further calls. Otherwise the tab is
            // read-only unless the current user holds the checkout.
            var isReadOnly = packageModel.CheckoutStatus == CheckoutStatus.CheckedIn;
            if (isReadOnly == false)
            {
                isReadOnly = !(await PackageActions.IsPackageCheckedOutByUser(packageModel.Id));
            }


            // Builds the tab from the package's custom forms and passes the whole package model
            // along. It is rendered with the template parameter list view name.
            var tab = new TemplateCustomFormListTab(packageModel.CustomForms, packageModel.Id, isReadOnly, packageModel);
            return this.PartialView(Tabs.TemplateParameterListTab, tab);
        }

        /// <summary>
        /// Follows the same load-then-decide flow as TemplateCustomFormListTab, but fills the tab
        /// with the package's template parameters.
        /// </summary>
        public async Task<ActionResult> PackageTemplateParameterListTab(Guid? packageId, CancellationToken cancellationToken, Guid? folderId = null, Guid? packageContainerId = null)
        {
            var token = LinkCancellationAndDisconnectedToken(cancellationToken);
            PackageBaseModel packageModel = await PackageActions.GetPackageTempModel(packageId, folderId, packageContainerId, token);

            var isReadOnly = packageModel.CheckoutStatus == CheckoutStatus.CheckedIn;
            if (isReadOnly == false)
            {
                isReadOnly = !(await PackageActions.IsPackageCheckedOutByUser(packageModel.Id));
            }

            var tab = new TemplateParameterListTab(packageModel.TemplateParameters, packageModel.Id, isReadOnly, packageModel);
            return this.PartialView(Tabs.TemplateParameterListTab, tab);
        }

        #region TemplateIntegrationOperation

        /// <summary>
        /// Same flow as TemplateCustomFormPanel: deserialize "data", fall back to a new model tied
        /// to containerId, then apply the checkout rule. It has no web form properties flag.
        /// </summary>
        public async Task<ActionResult> TemplateIntegrationPanel(
            TemplateIntegrationModel model, Guid containerId, bool? isReadOnly)
        {

            model = this.Deserialize<TemplateIntegrationModel>("data");

            if (model == null)
            {
                model = new TemplateIntegrationModel();
                model.Id = Guid.NewGuid();
                model.ContainerId = containerId;
            }

            var panel = new TemplateIntegrationPanel(model, isReadOnly ?? false);

            // Once the checkout lookup has run, isReadOnly always holds a value, so the next test
            // depends only on that lookup or on an explicit true.
            if (isReadOnly == null || !isReadOnly.Value)
            {
                isReadOnly = !(await PackageActions.IsPackageCheckedOutByUser(containerId));
            }

            if (isReadOnly != null && isReadOnly.Value)
            {
                panel.SetReadOnlyMode();
            }

            return this.PartialView(Panels.TemplateIntegrationOperationPanel, panel);
        }

        #endregion

        #region data domain
        /// <summary>
        /// Read-only follows the same rule as TemplateParameterListTab, keyed on packageId.
        /// </summary>
        public async Task<ActionResult> TemplateDataDomainListTab(Guid packageId, bool isNewVersion, bool isReadOnly = false)
        {
            if (!isReadOnly)
            {
                isReadOnly = !(await PackageActions.IsPackageCheckedOutByUser(packageId));
            }
            // The optional "CustomFormList" request value is deserialized as data domain models
            // only when present; if it is absent, the tab receives a null list.
            var customFormList = this.Get("CustomFormList") != null ? this.Deserialize<List<DataDomainModel>>("CustomFormList") : null;
            var tab = new TemplateDataDomainListTab(customFormList, packageId, isReadOnly, null);
            return this.PartialView(Tabs.TemplateParameterListTab, tab);
        }
        #endregion
    }
}
