/*
 * Serves the notification-sender screens: panel actions render partial views for the sender list,
 * a single sender and its type-specific configuration, and JSON actions read, update, enable,
 * disable and delete senders through NotificationSenderActions. Each panel action combines the
 * caller's isReadOnly flag with whether the session holds the EditItems tool operation. Where that
 * makes the view read-only, it also fetches the restricted variant of the data if one exists.
 * Configuration panels are picked by SenderType in one of two private builders: one turns a JSON
 * string into a default panel, the other wraps a CustomSenderConfigurationModel in a custom panel.
 * JSON results go through ControllersHelper.SerializeOkJson, except for the delete action.
 */
using System.Collections.Generic;
using Fennorix.Common;
using Fennorix.SAM.Mvc.Site.Helpers.Handlers;
using Fennorix.SAM.Mvc.Site.ViewModels.Panels;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.BusinessLayer.Models.Exceptions;
using Fennorix.BusinessLayer.Models.Interfaces;
using Fennorix.SAM.Mvc.Site.ViewModels.Panels.SenderConfigurations.SMTPConfigurations;
using Fennorix.SAM.Mvc.Site.ViewModels.Panels.SenderConfigurations.ExchangeWSConfiguration;
using Fennorix.SAM.Mvc.Site.ViewModels.Panels.SenderConfigurations.ExtendedMAPIConfiguration;
using Fennorix.SAM.Mvc.Site.ViewModels.Panels.SenderConfigurations.FcmPushNotificationConfigurations;
using Qframework.Common.Multitenancy;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Binders;
using Qframework.Web.Mvc.Handlers;
using Qframework.Web.Mvc.ViewModels;
using ViewStrings = Fennorix.SAM.Mvc.Site.Views.NotificationSendersController;
using SharedViewStrings = Fennorix.Shared.Mvc.Site.Resources.Views.Shared;

namespace Fennorix.SAM.Mvc.Site.Controllers
{
    /// <summary>
    /// NotificationSenders Controller
    /// </summary>
    public class NotificationSendersController : SAMController
    {
        /// <summary>
        /// Displays the NotificationSenders list in a panel
        /// </summary>
        [ToolOperationAuthorize(ToolOperation.ShowListView)]
        public async Task<ActionResult> ShowNotificationSenders()
        {
            // The resolved tenant is compared with TenantConfig.DefaultTenantId, and the list
            // panel receives only that true/false result, not the tenant id itself.
            var tenantId = await this.SessionManager.ResolveTenantIdAsync();
            var isDefaultTenant = tenantId == TenantConfig.DefaultTenantId;
            var notificationSenders = await this.NotificationSenderActions.GetNotificationSenders();
            var panel = new NotificationSenderListPanel(notificationSenders, isDefaultTenant);

            // The attribute lets in any session with ShowListView, so a caller without EditItems
            // can still see the list but gets it in read-only mode.
            if (!this.SessionManager.ContainsToolOperation(ToolOperation.EditItems))
            {
                panel.SetReadOnlyMode();
            }

            return this.PartialView(ViewStrings.Constants.NotificationSendersListPanelPartialName, panel);
        }

        /// <summary>
        /// Displays a NotificationSender in a panel
        /// </summary>
        /// <param name="notificationSenderId">Notification sender id to be displayed</param>
        /// <param name="isReadOnly">Flag that indicates if the panel to display should be in read-only mode</param>
        [ToolOperationAuthorize(ToolOperation.ShowListView)]
        public async Task<ActionResult> ShowNotificationSender(Guid notificationSenderId, bool isReadOnly)
        {
            NotificationSenderPanel panel;
            // A single flag drives both the data fetch and the read-only mode. For example,
            // isReadOnly false in a session without EditItems still gives true, so the restricted
            // data is loaded and the panel is locked.
            var showRestricted = isReadOnly || !this.SessionManager.ContainsToolOperation(ToolOperation.EditItems);

            // An empty Guid means a new sender: a blank model is shown with no fetch, and this
            // branch does not call SetReadOnlyMode even when showRestricted is true.
            if (notificationSenderId == Guid.Empty)
            {
                panel = new NotificationSenderPanel(new NotificationSenderModel());
            }
            else
            {
                // Using showRestricted here and again below keeps the restricted fetch and the
                // read-only mode paired; changing one condition without the other would show full
                // data in a locked panel or restricted data in an editable one.
                var notificationSender = showRestricted
                    ? await this.NotificationSenderActions.GetNotificationSenderWithRestrictedInformation(
                        notificationSenderId)
                    : await this.NotificationSenderActions.GetNotificationSender(notificationSenderId);

                panel = new NotificationSenderPanel(notificationSender);

                if (showRestricted)
                {
                    panel.SetReadOnlyMode();
                }
            }

            return this.PartialView(ViewStrings.Constants.NotificationSenderConfigurationPanelPartialName, panel);
        }

        /// <summary>
        /// Displays a sender configuration panel
        /// </summary>
        /// <param name="type">Sender type</param>
        /// <param name="senderConfiguration">Sender configuration</param>
        /// <param name="isReadOnly">Flag that indicates if the panel to display should be in read-only mode</param>
        [ToolOperationAuthorize(ToolOperation.ShowListView)]
        public ActionResult ShowNotificationSenderConfiguration(SenderType type, string senderConfiguration, bool isReadOnly)
        {
            // The permission is checked on every request rather than trusted from the isReadOnly
            // flag the client sends.
            var hasEditPermissions = this.SessionManager.ContainsToolOperation(ToolOperation.EditItems);
            // The sender configuration arrives as a JSON string from the request; a null or empty
            // string yields a panel over a blank model of the type's configuration class.
            var panel = GetNotificationSenderConfigurationPanel(type, senderConfiguration);

            // Read-only takes precedence, so the GenericSmtp field change below only applies to an
            // editable panel; a restricted SMTP panel keeps its read-only fields.
            if (isReadOnly || !hasEditPermissions)
            {
                panel.SetReadOnlyMode();
            }
            else if (type == SenderType.GenericSmtp)
            {
                // The sender's own page sets its server: the default panel's read-only server and account fields are opened.
                panel.Properties.Where(property => property.Scope == Qframework.Common.ItemScope.ReadOnly).ToList()
                    .ForEach(property => property.Scope = Qframework.Common.ItemScope.MiddleChild);
            }

            // The same partial view renders both sender panels and configuration panels, whichever
            // SAMPanel subclass is passed.
            return this.PartialView(ViewStrings.Constants.NotificationSenderConfigurationPanelPartialName, panel);
        }

        /// <summary>
        /// Displays a sender configuration panel
        /// </summary>
        /// <param name="notificationSenderId">NotificationSender Id to be displayed</param>
        /// <param name="isReadOnly">Flag that indicates if the panel to display should be in read-only mode</param>
        [ToolOperationAuthorize(ToolOperation.ShowListView)]
        public async Task<ActionResult> ShowSenderConfiguration(Guid notificationSenderId, bool isReadOnly)
        {
            // Unlike ShowNotificationSender there is no Guid.Empty branch; the id goes straight to
            // the actions layer.
            var hasEditPermissions = SessionManager.ContainsToolOperation(ToolOperation.EditItems);
            CustomSenderConfigurationModel notificationSenderConfigurationInfo;

            // This condition is repeated before SetReadOnlyMode below; both checks must change
            // together so restricted data always appears in a read-only panel.
            if (isReadOnly || !hasEditPermissions)
            {
                notificationSenderConfigurationInfo = await this.NotificationSenderActions.GetCustomSenderConfigurationWithRestrictedInformation(
                    notificationSenderId);
            }
            else
            {
                notificationSenderConfigurationInfo = await this.NotificationSenderActions.GetCustomSenderConfiguration(
                    notificationSenderId);
            }

            // The custom builder may replace the model's Configuration in place before wrapping it
            // in a panel.
            var panel = GetNotificationSenderConfigurationPanel(notificationSenderConfigurationInfo);

            if (isReadOnly || !hasEditPermissions)
            {
                panel.SetReadOnlyMode();
            }

            return PartialView(ViewStrings.Constants.NotificationSenderConfigurationPanelPartialName, panel);
        }

        #region Private methods

        /// <summary>
        /// Gets a notification sender configuration panel indicating the type
        /// </summary>
        /// <param name="type">Sender type</param>
        /// <param name="senderConfiguration">NotificationSender configuration</param>
        private SAMPanel GetNotificationSenderConfigurationPanel(SenderType type, string senderConfiguration)
        {
            SAMPanel result = null;

            // Each case follows one pattern: a null or empty string gives a new configuration
            // model, otherwise JsonHelper deserializes the string into that type's model, which is
            // wrapped in the matching Default panel. For example, Firebase with an empty string
            // gives a new FcmPushNotificationConfigurationModel in a
            // DefaultFcmPushNotificationConfigurationPanel.
            switch (type)
            {
                case SenderType.GenericSmtp:
                    var smtpConfiguration = string.IsNullOrEmpty(senderConfiguration)
                        ? new SMTPConfigurationModel()
                        : JsonHelper.DeserializeObject<SMTPConfigurationModel>(senderConfiguration);
                    result = new DefaultSMTPConfigurationPanel(smtpConfiguration);
                    break;
                case SenderType.ExchangeWebServices:
                    var exchangeWSConfiguration = string.IsNullOrEmpty(senderConfiguration)
                        ? new ExchangeWSConfigurationModel()
                        : JsonHelper.DeserializeObject<ExchangeWSConfigurationModel>(senderConfiguration);
                    result = new DefaultExchangeWSConfigurationPanel(exchangeWSConfiguration);
                    break;
                case SenderType.SPR:
                    var extendedMAPIConfigurationInfo = string.IsNullOrEmpty(senderConfiguration)
                        ? new ExtendedMAPIConfigurationModel()
                        : JsonHelper.DeserializeObject<ExtendedMAPIConfigurationModel>(senderConfiguration);
                    result = new DefaultExtendedMAPIConfigurationPanel(extendedMAPIConfigurationInfo);
                    break;
                case SenderType.Firebase:
                    var fcmPushNotificationInfo = string.IsNullOrEmpty(senderConfiguration)
                        ? new FcmPushNotificationConfigurationModel()
                        : JsonHelper.DeserializeObject<FcmPushNotificationConfigurationModel>(senderConfiguration);
                    result = new DefaultFcmPushNotificationConfigurationPanel(fcmPushNotificationInfo);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Gets a notification sender configuration panel indicating the type
        /// </summary>
        /// <param name="senderConfigurationModel">A notification sender configuration model</param>
        private SAMPanel GetNotificationSenderConfigurationPanel(CustomSenderConfigurationModel senderConfigurationModel)
        {
            SAMPanel result = null;
            // This is computed before the switch, so it records whether any configuration came
            // with the model, even if the switch later replaces it.
            var configurationExists = senderConfigurationModel.Configuration != null;

            switch (senderConfigurationModel.Type)
            {
                case SenderType.GenericSmtp:
                    // The type test also replaces a configuration of the wrong model class, not
                    // only a missing one. For example, a GenericSmtp sender holding an
                    // ExchangeWSConfigurationModel gets a new SMTPConfigurationModel, yet
                    // configurationExists stays true when passed to the panel.
                    if (!configurationExists || !(senderConfigurationModel.Configuration is SMTPConfigurationModel))
                    {
                        senderConfigurationModel.Configuration = new SMTPConfigurationModel();
                    }
                    result = new CustomSMTPConfigurationPanel(senderConfigurationModel, configurationExists);
                    break;
                case SenderType.ExchangeWebServices:
                    // Same rule as the SMTP case: a missing or mismatched configuration is swapped
                    // for a new ExchangeWSConfigurationModel on the caller's model object.
                    if (!configurationExists || !(senderConfigurationModel.Configuration is ExchangeWSConfigurationModel))
                    {
                        senderConfigurationModel.Configuration = new ExchangeWSConfigurationModel();
                    }
                    result = new CustomExchangeWSConfigurationPanel(senderConfigurationModel, configurationExists);
                    break;
                case SenderType.SPR:
                    // The SPR type is paired with the ExtendedMAPI configuration model and panels.
                    if (!configurationExists || !(senderConfigurationModel.Configuration is ExtendedMAPIConfigurationModel))
                    {
                        senderConfigurationModel.Configuration = new ExtendedMAPIConfigurationModel();
                    }
                    result = new CustomExtendedMAPIConfigurationPanel(senderConfigurationModel, configurationExists);
                    break;
                case SenderType.Firebase:
                    // The Firebase type is paired with the FCM push notification configuration
                    // model and panels.
                    if (!configurationExists || !(senderConfigurationModel.Configuration is FcmPushNotificationConfigurationModel))
                    {
                        senderConfigurationModel.Configuration = new FcmPushNotificationConfigurationModel();
                    }
                    result = new CustomFcmPushNotificationConfigurationPanel(senderConfigurationModel, configurationExists);
                    break;
            }

            return result;
        }

        #endregion

        #region Json actions

        /// <summary>
        /// Returns the full sender list wrapped by SerializeOkJson, with an empty string as its
        /// third argument.
        /// </summary>
        [HttpGet]
        [JsonErrorHandler]
        [ToolOperationAuthorize(ToolOperation.ShowListView)]
        public async Task<ContentResult> GetNotificationSenders()
        {
            var notificationSenders = await this.NotificationSenderActions.GetNotificationSenders();

            return this.Content(
                ControllersHelper.SerializeOkJson(this, notificationSenders, string.Empty), MimeType.Json);
        }

        [HttpPost]
        [JsonErrorHandler]
        [ToolOperationAuthorize(ToolOperation.ShowListView, ToolOperation.EditItems)]
        public async Task<ContentResult> UpdateNotificationSender([ModelBinder(typeof(JsonModelBinder<NotificationSenderModel>))] NotificationSenderModel notificationSender)
        {
            // The model is bound from the JSON body by JsonModelBinder and passed to the actions
            // layer whole; only an OK envelope with no data is returned.
            await this.NotificationSenderActions.UpdateNotificationSender(notificationSender);

            return this.Content(
                ControllersHelper.SerializeOkJson(this), MimeType.Json);
        }

        [HttpPost]
        [JsonErrorHandler]
        [ToolOperationAuthorize(ToolOperation.ShowListView, ToolOperation.EditItems)]
        public async Task<ContentResult> EnableNotificationSender(NotificationSenderModel notificationSender)
        {
            // Only the Id of the posted model is used; every other posted field is ignored.
            await this.NotificationSenderActions.EnableNotificationSender(notificationSender.Id);

            return this.Content(
                ControllersHelper.SerializeOkJson(this), MimeType.Json);
        }

        [HttpPost]
        [JsonErrorHandler]
        [ToolOperationAuthorize(ToolOperation.ShowListView, ToolOperation.EditItems)]
        public async Task<ContentResult> DisableNotificationSender(NotificationSenderModel notificationSender)
        {
            // As with enabling, only the posted Id reaches the actions layer.
            await this.NotificationSenderActions.DisableNotificationSender(notificationSender.Id);

            return this.Content(
                ControllersHelper.SerializeOkJson(this), MimeType.Json);
        }

        /// <summary>
        /// Unlike the other write actions this one has no JsonErrorHandler attribute,
        /// and its result is built by hand below.
        /// </summary>
        [HttpPost]
        [ToolOperationAuthorize(ToolOperation.ShowListView, ToolOperation.EditItems)]
        public async Task<ContentResult> DeleteNotificationSenders(List<NotificationSenderModel> items)
        {
            // Only the Ids are projected and sent. The deletion is awaited before the list is
            // fetched again, so the returned data reflects the removal.
            await this.NotificationSenderActions.DeleteNotificationSenders(items.Select(i => i.Id).ToList());

            // Result is set to Ok without inspecting the deletion; reaching this line means the
            // awaited call did not throw.
            var operationResult = new JsonResultViewModel
            {
                Result = JsonResultType.Ok
            };

            // The remaining senders are returned in Data so the client can redraw its list without
            // a second request.
            var notificationSenders = await this.NotificationSenderActions.GetNotificationSenders();
            operationResult.Data = notificationSenders;

            // The view model is serialized with JsonHelper.SerializeObjectWithoutCamel and
            // converted with ToString to form the content body.
            return this.Content(
                JsonHelper.SerializeObjectWithoutCamel(operationResult).ToString(), MimeType.Json);
        }

        [HttpPost]
        [JsonErrorHandler]
        [ToolOperationAuthorize(ToolOperation.ShowListView, ToolOperation.EditItems)]
        public async Task<ContentResult> UpdateCustomSenderConfiguration([ModelBinder(typeof(JsonModelBinder<CustomSenderConfigurationModel>))] CustomSenderConfigurationModel senderConfiguration)
        {
            // The whole custom configuration model is bound by JsonModelBinder and forwarded; the
            // response carries no data beyond the OK envelope.
            await this.NotificationSenderActions.UpdateCustomSenderConfiguration(senderConfiguration);

            return this.Content(
                ControllersHelper.SerializeOkJson(this), MimeType.Json);
        }

        #endregion
    }
}
