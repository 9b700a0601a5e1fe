/*
 * Builds the partial views for the template editor's side panels: template parameter properties,
 * the stage list and stage properties, plain parameter properties, integration operation
 * properties, the flow input and edit forms, and flow event handlers. GET actions load the
 * template version through PackageActions, using a cancellation token that is also tied to client
 * disconnect. POST actions instead rebuild their models from JSON fields in the request. Each flow
 * form action fills a missing form config from the version's graph info. It then switches the
 * panel to read-only when the caller asks for it or when the version is not checked out by the
 * current user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Mvc;
using Newtonsoft.Json;
using Fennorix.BPM.Mvc.Models;
using Fennorix.BPM.Mvc.Models.Search;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Handlers;
using Fennorix.BPM.Mvc.Site.ViewModels;
using Fennorix.BPM.Mvc.Site.ViewModels.Panels;
using Fennorix.BPM.Mvc.Utils;
using Fennorix.Common;
using Fennorix.Shared.Mvc.Site.Models.Repository;
using Fennorix.Shared.Mvc.Site.Resources;
using Qframework.Common.Extensions;
using Qframework.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    /// <summary>
    /// Работа с шаблонами: карточка шаблона и связанные сервисы, обработка DataSource, редактирование параметров...
    /// </summary>
    public partial class TemplatesController : BPMController
    {
        /// <summary>
        /// Builds the parameter properties panel from posted JSON, with an optional container to
        /// load fields from when no collection is posted.
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        [JsonErrorHandler]
        public async Task<ActionResult> TemplateParameterProperties(Guid containerId, bool? isReadOnly)
        {
            // The element is read from the "element" request field, not from model binding,
            // because input validation is switched off for this action.
            var element = this.Deserialize<TemplateParameterModel>("element");
            // A posted element without a name counts as no element, so the parameter is then
            // looked up by "parameterId" instead.
            if (String.IsNullOrEmpty(element.Name))
            {
                element = null;
            }
            // The data source content is replaced only when the editor reports a change for this
            // element's DataSourceSetKey and a data source package id is present; otherwise the
            // posted values stay.
            if (element != null && this.IsDataSourceFormContentModified(element.DataSourceSetKey))
            {
                var packageId = this.GetDataSourcePackageId();
                if (packageId.HasValue)
                {
                    // Content, key and type all come from one editor result, so they stay
                    // consistent with each other.
                    var settings = await this.GetDataSourceContentFromEditor();
                    element.DataSourceItemData = settings.DataSourceContent;
                    element.DataSourceItemKey = settings.DataSourceContentKey;
                    element.DataSourceType = settings.DataSourceContentType;
                }
            }

            // A null result means no collection was posted. Then an empty list is used if there is
            // neither a container nor a package id; otherwise the fields are loaded from the
            // package.
            var collection = this.GetList<TemplateParameterModel>();
            var panel = new TemplateParameterPanel
            {
                IsReadOnly = isReadOnly.GetValueOrDefault(),
                ParameterCollection = (collection ?? (containerId == default(Guid) && this.GetPackageId() == null
                    ? new List<TemplateParameterModel>()
                    : ((await this.PackageActions.GetFlowTemplateFieldCollection(this.GetPackageId(), containerId))
                        .Map(x =>
                        {
                            // Read-only fields are forced to the Incoming requirement. A read-only
                            // field that was posted with any other requirement shows as Incoming,
                            // and editable fields keep theirs.
                            x.ForEach(y => { if (y.IsReadOnly) y.ValueRequirement = TemplateParameterValueRequirement.Incoming; });
                            return x;
                        })).ToList())),
                Parameter = element == null
                    ? this.Get<Guid?>("parameterId")
                        .Map<Guid?, TemplateParameterModel>(x => x.HasValue
                            ? this.GetList<TemplateParameterModel>("parameterCollection").FirstOrDefault(y => x == y.Id)
                            : null)
                    : collection != null
                        ? collection.FirstOrDefault(x => x.Id == element.Id && x.Name.EqualsWithCaseInsensitive(element.Name)).Default(element)
                        : element
            };

            // The data source model must be loaded and awaited before the action URLs are set on
            // the same panel.
            await panel.SetDataSourceModel(this.RepositoryData());
            panel.SetDataSourceActionUrls(Url);

            return PartialView(panel);
        }

        /// <summary>
        /// Получить список этапов шаблона документа
        /// </summary>
        /// <param name="packageId">Идентификатор пакета</param>
        /// <param name="templateId">Идентификатор шаблона документа</param>
        /// <param name="versionId">Идентификатор версии шаблона</param>
        /// <param name="cancellationToken">Токен отмены операции</param>
        [HttpGet]
        [JsonErrorHandler]
        public async Task<ActionResult> TemplateStageList(Guid? packageId, Guid templateId, Guid? versionId, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Stages are loaded for the package id taken from the request context and for the
            // given template, and the token is passed through.
            var panel = new TemplateStagesListPanel
            {
                StagesList = (await this.PackageActions.GetTemplateStages(this.GetPackageId(), templateId, cancellationToken)).ToList()
            };
            // Marks the logged source so the panel is updated by in-place edit.
            this.LastLog().Source.PanelUpdate = PanelUpdate.InPlaceEdit;

            // The first stage serves as the container for the whole list.
            var container = panel.StagesList.FirstOrDefault();
            // The calendar id comes from the first stage, or is null when there are no stages.
            Guid? calendarId = container != null ? (Guid?)container.CalendarId : null;

            // With no stages, calendarId is null, so ContainerId becomes Guid.Empty. With at least
            // one stage, it is that stage's Id.
            panel.ContainerId = container == null ? calendarId.GetValueOrDefault(Guid.Empty) : container.Id;
            panel.CalendarId = calendarId;
            // ShowMilestone is false for an empty list.
            panel.ShowMilestone = container != null && container.ShowMilestone;
            return PartialView(panel);
        }

        [JsonErrorHandler]
        [HttpPost]
        public async Task<ActionResult> TemplateStageList(List<TemplateStageModel> list, Guid containerId, bool isReadOnly, Guid calendarId)
        {
            // Only an editable list may create a calendar link. In read-only mode the posted
            // calendarId is passed through unchanged.
            if (!isReadOnly)
            {
                // если указанного календаря не было - он будет автоматически создан 
                calendarId = await this.PackageActions.GetOrCreateLinkToCalendar(containerId, calendarId);
            }

            var panel = new TemplateStagesListPanel
            {
                ContainerId = containerId,
                StagesList = list,
                CalendarId = calendarId,
                IsReadOnly = isReadOnly
            };

            this.LastLog().Source.PanelUpdate = PanelUpdate.InPlaceEdit;
            // Uses the PartialViewResult helper with the posted list, not the default PartialView.
            return this.PartialViewResult(panel);
        }

        [JsonErrorHandler]
        [HttpPost]
        [ValidateInput(false)]
        public async Task<ActionResult> TemplateStageProperties(TemplateStageModel element, Guid containerId, bool? isReadOnly)
        {
            // The stage form panel gets the stage list from the "list" request field. When that
            // field deserializes to null, StagesList stays null and AddTemplateStage is not
            // called.
            var panel = new TemplateStageFormPanel
            {
                IsReadOnly = isReadOnly.GetValueOrDefault(),
                ContainerId = containerId,
                StagesList = this.Deserialize<TemplateStageModel>("list").Map(x => x == null
                    ? null
                    : this.PackageActions.AddTemplateStage(this.GetPackageId(), containerId, x)),
                Element = element ?? this.Get<TemplateStageModel>("element")
            };

            await panel.SetDataSourceModel(this.RepositoryData());
            panel.SetDataSourceActionUrls(Url);
            return PartialView(panel);
        }

        [HttpPost]
        [JsonErrorHandler]
        public ActionResult ParameterProperties(ParameterModel element)
        {
            // A null element is replaced by a new ParameterModel, so the view always receives a
            // model.
            return PartialView(element ?? new ParameterModel());
        }

        [HttpPost]
        [JsonErrorHandler]
        [ValidateInput(false)]
        public async Task<ActionResult> TemplateIntegrationOperationProperties(TemplateIntegrationOperationViewModel element, bool isReadOnly)
        {
            // The panel is built with repository data first. Package, subscription settings and
            // operation parameters are all awaited inside the initializer, so they are ready
            // before SetViewModel runs.
            var model = new TemplateIntegrationOperationPanel(this.RepositoryData());
            await model.SetViewModel(element, isReadOnly, new TemplateIntegrationOperationPanel.AdditionalInformation
            {
                Package = await this.PackageActions.GetPackage(this.GetPackageId()),
                SubscriptionSettings = await this.IntegrationActions.GetSubscriptionsSettings(),
                OperationParameters = this.GetIntegrationOperationParameters()
            });
            return PartialView(model);
        }

        /// <summary>
        /// Получения формы ввода шаблона документа
        /// </summary>
        /// <param name="templateId">Идентификатор шаблона документа</param>
        /// <param name="versionId">Идентификатор версии шаблона</param>
        /// <param name="isReadOnly">Только для чтения?</param>
        /// <param name="cancellationToken">Токен отмены операции</param>
        [JsonErrorHandler]
        [HttpGet]
        public async Task<ActionResult> FlowForm(Guid templateId, Guid versionId, bool isReadOnly, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Linking to the disconnect token makes the version load stop if the client goes away.
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);
            var templateVersion = await PackageActions.GetTemplateVersionTemp(templateId, versionId, cancellationToken);
            // The graph info is fetched only when FlowFormConfig is missing. FlowEditFormConfig is
            // taken from it only if that is missing too, so an existing edit config is kept.
            if (templateVersion.FlowFormConfig == null)
            {
                var templateGraphInfo = await PackageActions.GetTemplateVersionGraphInfo(templateId, versionId);
                templateVersion.FlowFormConfig = templateGraphInfo.FlowFormConfig;
                if (templateVersion.FlowEditFormConfig == null)
                {
                    templateVersion.FlowEditFormConfig = templateGraphInfo.FlowEditFormConfig;
                }
            }
            // The input form panel gets false here, while both FlowEditForm actions pass true.
            var panel = new FlowFormPanel(templateVersion, false);

            // Either condition forces read-only. For example, isReadOnly false with a version
            // checked out by someone else still gives a read-only panel.
            if (isReadOnly || templateVersion.CheckoutStatus != CheckoutStatus.CheckedOutByMe)
            {
                panel.SetReadOnlyMode();
            }

            return PartialView(Views.Templates.TemplateFlowFormPanel, panel);
        }

        /// <summary>
        /// Получения формы ввода шаблона документа
        /// </summary>
        /// <param name="templateId">Идентификатор шаблона документа</param>
        /// <param name="versionId">Идентификатор версии шаблона</param>
        /// <param name="isReadOnly">Только для чтения?</param>
        /// <param name="cancellationToken">Токен отмены операции</param>
        [JsonErrorHandler]
        [HttpGet]
        public async Task<ActionResult> FlowEditForm(Guid templateId, Guid versionId, bool isReadOnly, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The same token linking as in FlowForm.
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);
            var templateVersion = await PackageActions.GetTemplateVersionTemp(templateId, versionId, cancellationToken);
            // This mirrors FlowForm with the roles swapped: a missing edit config triggers the
            // graph info fetch, and the input config is filled only if it is also missing.
            if (templateVersion.FlowEditFormConfig == null)
            {
                var templateGraphInfo = await PackageActions.GetTemplateVersionGraphInfo(templateId, versionId);
                templateVersion.FlowEditFormConfig = templateGraphInfo.FlowEditFormConfig;
                if (templateVersion.FlowFormConfig == null)
                {
                    templateVersion.FlowFormConfig = templateGraphInfo.FlowFormConfig;
                }
            }
            var panel = new FlowFormPanel(templateVersion, true);

            if (isReadOnly || templateVersion.CheckoutStatus != CheckoutStatus.CheckedOutByMe)
            {
                panel.SetReadOnlyMode();
            }

            return PartialView(Views.Templates.TemplateFlowFormPanel, panel);
        }
        /// <summary>
        /// Получения формы ввода шаблона документа
        /// </summary>
        /// <param name="templateVersion">Объект версии шаблона</param>
        /// <param name="isReadOnly">Только для чтения?</param>
        [ValidateInput(false)]
        [JsonErrorHandler]
        [HttpPost]
        public async Task<ActionResult> FlowForm(String templateVersion, bool isReadOnly)
        {
            // The model is deserialized from the "templateVersion" request field by the controller
            // helper, not from the string parameter, and it keeps the client's unsaved state.
            var templateVersionModel = this.Deserialize<TemplateVersionModel>("templateVersion");
            if (templateVersionModel.FlowFormConfig == null)
            {
                // The graph info call takes the template and version ids from the posted model.
                var templateGraphInfo = await this.PackageActions.GetTemplateVersionGraphInfo(templateVersionModel.TemplateId, templateVersionModel.Id);
                templateVersionModel.FlowFormConfig = templateGraphInfo.FlowFormConfig;
                if (templateVersionModel.FlowEditFormConfig == null)
                {
                    templateVersionModel.FlowEditFormConfig = templateGraphInfo.FlowEditFormConfig;
                }
            }
            var panel = new FlowFormPanel(templateVersionModel, false);

            // The read-only rule is the same as in the GET actions, but it uses the CheckoutStatus
            // that was posted.
            if (isReadOnly || templateVersionModel.CheckoutStatus != CheckoutStatus.CheckedOutByMe)
            {
                panel.SetReadOnlyMode();
            }

            return PartialView(Views.Templates.TemplateFlowFormPanel, panel);
        }

        /// <summary>
        /// Получения формы ввода шаблона документа
        /// </summary>
        /// <param name="templateVersion">Объект версии шаблона</param>
        /// <param name="isReadOnly">Только для чтения?</param>
        [ValidateInput(false)]
        [JsonErrorHandler]
        [HttpPost]
        public async Task<ActionResult> FlowEditForm(String templateVersion, bool isReadOnly)
        {
            var templateVersionModel = this.Deserialize<TemplateVersionModel>("templateVersion");
            // Here the fill depends on FlowFormConfig, as in POST FlowForm. So when FlowFormConfig
            // is present, FlowEditFormConfig stays as posted even if it is null.
            if (templateVersionModel.FlowFormConfig == null)
            {
                var templateGraphInfo = await this.PackageActions.GetTemplateVersionGraphInfo(templateVersionModel.TemplateId, templateVersionModel.Id);
                templateVersionModel.FlowFormConfig = templateGraphInfo.FlowFormConfig;
                if (templateVersionModel.FlowEditFormConfig == null)
                {
                    templateVersionModel.FlowEditFormConfig = templateGraphInfo.FlowEditFormConfig;
                }
            }
            // true selects the edit form in the shared TemplateFlowFormPanel view.
            var panel = new FlowFormPanel(templateVersionModel, true);

            if (isReadOnly || templateVersionModel.CheckoutStatus != CheckoutStatus.CheckedOutByMe)
            {
                panel.SetReadOnlyMode();
            }

            return PartialView(Views.Templates.TemplateFlowFormPanel, panel);
        }

        /// <summary>
        /// Формы в строке заголовка
        /// </summary>
        /// <param name="templateId">Идентификатор шаблона документа</param>
        /// <param name="versionId">Идентификатор версии шаблона</param>
        /// <param name="isReadOnly">Только для чтения?</param>
        /// <param name="cancellationToken">Токен отмены операции</param>
        [JsonErrorHandler]
        [HttpGet]
        public async Task<ActionResult> FlowEventHandlers(Guid templateId, Guid versionId, bool isReadOnly, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The token is linked to client disconnect, as in the flow form actions.
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);
            var template = await PackageActions.GetTemplateVersionTemp(templateId, versionId, cancellationToken);

            // The event handlers panel takes the version as loaded; no form config is filled from
            // graph info.
            var panel = new FlowEventHandlersPanel(template);

            // The same read-only rule as the flow forms: requested, or not checked out by the
            // current user.
            if (isReadOnly || template.CheckoutStatus != CheckoutStatus.CheckedOutByMe)
            {
                panel.SetReadOnlyMode();
            }
            return PartialView(Views.Templates.TemplateFlowEventHandlersPanel, panel);
        }

        /// <summary>
        /// Формы в строке заголовка
        /// </summary>
        /// <param name="templateVersion">Объект версии шаблона</param>
        /// <param name="isReadOnly">Только для чтения?</param>
        [ValidateInput(false)]
        [JsonErrorHandler]
        [HttpPost]
        public async Task<ActionResult> FlowEventHandlers(String templateVersion, bool isReadOnly)
        {
            // The POST variant uses the posted version state from the "templateVersion" field, so
            // unsaved client edits appear in the panel.
            var template = this.Deserialize<TemplateVersionModel>("templateVersion");

            var panel = new FlowEventHandlersPanel(template);

            if (isReadOnly || template.CheckoutStatus != CheckoutStatus.CheckedOutByMe)
            {
                panel.SetReadOnlyMode();
            }
            return PartialView(Views.Templates.TemplateFlowEventHandlersPanel, panel);
        }

        /// <summary>
        /// Returns null when the "groupCollection" field is absent. Otherwise the field is
        /// deserialized with TypeNameHandling.None, so any type names in the JSON are not used to
        /// choose the types that are created.
        /// </summary>
        private List<TemplateParameterModel> GetGroupCollection()
        {
            return this.Get("groupCollection") != null
                ? this.Deserialize<List<TemplateParameterModel>>("groupCollection", TypeNameHandling.None)
                : null;
        }
    }
}
