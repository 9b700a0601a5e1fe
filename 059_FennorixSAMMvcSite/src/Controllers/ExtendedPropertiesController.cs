using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using Newtonsoft.Json;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.SAM.Mvc.Site.Helpers.Handlers;
using Fennorix.SAM.Mvc.Site.ViewModels.Panels;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Handlers;
using Qframework.Web.Mvc.ViewModels;

namespace Fennorix.SAM.Mvc.Site.Controllers
{
    /// <summary>
    /// Controller that serves the views where the user sees the computers, users and groups with extended properties and their values.
    /// </summary>
    public class ExtendedPropertiesController : SAMController
    {
        /// <summary>
        /// Loads the view that displays all the folders and the extended properties
        /// defined for each of them.
        /// </summary>
        /// <remarks>URL: ~/ExtendedProperties/ShowNodeExtendedProperties</remarks>
        /// <returns>Returns the value of "PartialView" method.</returns>
        [ToolOperationAuthorize(ToolOperation.Consultation), JsonErrorHandler(false)]
        public async Task<ActionResult> ShowNodeExtendedProperties()
        {
            var nodes = await ExtendedPropertiesActions.GetExtendedProperties(SecurityMemberType.Computer);
            // The History permission is passed to the panel so history links appear only for users
            // who hold it; the history actions enforce the same permission through their
            // attributes.
            var panel = new NodeExtendedPropertyListPanel(nodes, SessionManager.ContainsToolOperation(ToolOperation.History));
            // Users with Consultation but without Update see the list without edit controls.
            if ( !SessionManager.ContainsToolOperation(ToolOperation.Update) )
            {
                panel.SetReadOnlyMode();
            }
            // The three list actions share one view, resolved through the same resource id; the
            // panel type alone distinguishes computers, users and groups.
            return PartialView(StringResources.LookupString(1561937282), panel);
        }

        /// <summary>
        /// Loads the view that displays all the users and the extended properties
        /// defined for each of them.
        /// </summary>
        /// <remarks>URL: ~/ExtendedProperties/ShowUserExtendedProperties</remarks>
        /// <returns>Returns the value of "PartialView" method.</returns>
        [ToolOperationAuthorize(ToolOperation.Consultation), JsonErrorHandler(false)]
        public async Task<ActionResult> ShowUserExtendedProperties()
        {
            var nodes = await ExtendedPropertiesActions.GetExtendedProperties(SecurityMemberType.User);
            // Same pattern as the computer list: History gates the history links, Update gates
            // editing.
            var panel = new UserExtendedPropertyListPanel(nodes, SessionManager.ContainsToolOperation(ToolOperation.History));
            if ( !SessionManager.ContainsToolOperation(ToolOperation.Update) )
            {
                panel.SetReadOnlyMode();
            }
            return PartialView(StringResources.LookupString(1561937282), panel);
        }

        /// <summary>
        /// Loads the view that displays all the groups and the extended properties
        /// defined for each of them.
        /// </summary>
        /// <remarks>URL: ~/ExtendedProperties/ShowGroupExtendedProperties</remarks>
        /// <returns>Returns the value of "PartialView" method.</returns>
        [ToolOperationAuthorize(ToolOperation.Consultation), JsonErrorHandler(false)]
        public async Task<ActionResult> ShowGroupExtendedProperties()
        {
            var nodes = await ExtendedPropertiesActions.GetExtendedProperties(SecurityMemberType.Group);
            // Same pattern as the computer list: History gates the history links, Update gates
            // editing.
            var panel = new GroupExtendedPropertyListPanel(nodes, SessionManager.ContainsToolOperation(ToolOperation.History));
            if ( !SessionManager.ContainsToolOperation(ToolOperation.Update) )
            {
                panel.SetReadOnlyMode();
            }
            return PartialView(StringResources.LookupString(1561937282), panel);
        }

        /// <summary>
        /// Loads the view where the extended property can be edited.
        /// </summary>
        /// <param name="extendedPropertyModel">The extended property to show.</param>
        /// <returns>Returns the value of "PartialView" method.</returns>
        /// <remarks>URL: ~/ExtendedProperties/ShowNodeExtendedProperty</remarks>
        [ToolOperationAuthorize(ToolOperation.Consultation), JsonErrorHandler(false)]
        public async Task<ActionResult> ShowNodeExtendedProperty(ExtendedPropertyModel extendedPropertyModel)
        {
            // Computer properties are stored under the Computer member type, although routes and
            // panels use the word Node.
            return await LoadExtendedPropertyPanel(extendedPropertyModel, SecurityMemberType.Computer);
        }

        /// <summary>
        /// Loads the view where the extended property can be edited.
        /// </summary>
        /// <param name="extendedPropertyModel">The extended property to show.</param>
        /// <returns>Returns the value of "PartialView" method.</returns>
        /// <remarks>URL: ~/ExtendedProperties/ShowUserExtendedProperty</remarks>
        [ToolOperationAuthorize(ToolOperation.Consultation), JsonErrorHandler(false)]
        public async Task<ActionResult> ShowUserExtendedProperty(ExtendedPropertyModel extendedPropertyModel)
        {
            return await LoadExtendedPropertyPanel(extendedPropertyModel, SecurityMemberType.User);
        }

        /// <summary>
        /// Loads the view where the extended property can be edited.
        /// </summary>
        /// <param name="extendedPropertyModel">The extended property to show.</param>
        /// <returns>Returns the value of "PartialView" method.</returns>
        /// <remarks>URL: ~/ExtendedProperties/ShowGroupExtendedProperty</remarks>
        [ToolOperationAuthorize(ToolOperation.Consultation), JsonErrorHandler(false)]
        public async Task<ActionResult> ShowGroupExtendedProperty(ExtendedPropertyModel extendedPropertyModel)
        {
            return await LoadExtendedPropertyPanel(extendedPropertyModel, SecurityMemberType.Group);
        }

        /// <summary>
        /// Gets the specified <see cref="ExtendedPropertyModel"/>, creates a new <see cref="ExtendedPropertyPanel"/> with this instance and shows it.
        /// </summary>
        /// <param name="extendedPropertyModel">The extended property for which the panel will be shown.</param>
        /// <param name="securityMemberType">The associated security element.</param>
        /// <returns>Returns the value of "PartialView" method.</returns>
        private async Task<ActionResult> LoadExtendedPropertyPanel(ExtendedPropertyModel extendedPropertyModel, SecurityMemberType securityMemberType)
        {
            ExtendedPropertyModel extendedProperty;
            // A null model, as when no property is selected (MVC binds it as a model without a key),
            // yields an empty panel for creating a new property instead of a lookup; a model with a
            // key is resolved against the store for the given member type.
            if ( extendedPropertyModel!=null && !string.IsNullOrEmpty(extendedPropertyModel.Key) )
            {
                extendedProperty = await ExtendedPropertiesActions.GetExtendedProperty(extendedPropertyModel, securityMemberType);
            }
            else
            {
                extendedProperty = new ExtendedPropertyModel();
            }
            ExtendedPropertyPanel panel;
            switch (securityMemberType)
            {
                case SecurityMemberType.Group:
                    panel = new GroupExtendedPropertyPanel(extendedProperty, Properties.Resources.GroupExtendedProperty);
                    break;
                case SecurityMemberType.User:
                    panel = new UserExtendedPropertyPanel(extendedProperty);
                    break;
                case SecurityMemberType.Computer:
                    panel = new NodeExtendedPropertyPanel(extendedProperty);
                    break;
                // This branch is reached only by a member type other than the three listed; it
                // builds a generic panel with an empty string argument, which none of the typed
                // cases use.
                default:
                    panel = new ExtendedPropertyPanel(extendedProperty, string.Empty);
                    break;
            }
            // The edit panel is rendered for anyone with Consultation rights, so read-only mode is
            // applied here for users lacking Update; the add and update actions also require
            // Update in their own authorization attributes, so this is a display rule, not the
            // only check.
            if ( !SessionManager.ContainsToolOperation(ToolOperation.Update) )
            {
                panel.SetReadOnlyMode();
            }
            // The edit panel and both history panels share this view resource id; the view renders
            // whichever panel type it is given.
            return PartialView(StringResources.LookupString(1561937364), panel);
        }

        /// <summary>
        /// Adds the specified extended property to a computer.
        /// </summary>
        /// <param name="items">The extended property to add.</param>
        /// <remarks>URL: ~/ExtendedProperties/AddNodeExtendedProperty</remarks>
        [ToolOperationAuthorize(ToolOperation.Consultation, ToolOperation.Update), JsonErrorHandler(false)]
        public async Task<ContentResult> AddNodeExtendedProperty(ExtendedPropertyModel items)
        {
            return await AddExtendedProperty(items, SecurityMemberType.Computer);
        }

        /// <summary>
        /// Adds the specified extended property to a group.
        /// </summary>
        /// <param name="items">The extended property to add.</param>
        /// <remarks>URL: ~/ExtendedProperties/AddGroupExtendedProperty</remarks>
        [ToolOperationAuthorize(ToolOperation.Consultation, ToolOperation.Update), JsonErrorHandler(false)]
        public async Task<ContentResult> AddGroupExtendedProperty(ExtendedPropertyModel items)
        {
            return await AddExtendedProperty(items, SecurityMemberType.Group);
        }

        /// <summary>
        /// Adds the specified extended property to a user.
        /// </summary>
        /// <param name="items">The extended property to add.</param>
        /// <remarks>URL: ~/ExtendedProperties/AddUserExtendedProperty</remarks>
        [ToolOperationAuthorize(ToolOperation.Consultation, ToolOperation.Update), JsonErrorHandler(false)]
        public async Task<ContentResult> AddUserExtendedProperty(ExtendedPropertyModel items)
        {
            return await AddExtendedProperty(items, SecurityMemberType.User);
        }

        /// <summary>
        /// Adds the specified extended property to the specified security element.
        /// </summary>
        /// <param name="items">The extended property to add.</param>
        /// <param name="securityMemberType">The associated security element.</param>
        private async Task<ContentResult> AddExtendedProperty(ExtendedPropertyModel items, SecurityMemberType securityMemberType)
        {
            await ExtendedPropertiesActions.AddExtendedProperty(items, securityMemberType);
            // The response echoes the posted model rather than a re-read copy, so any value set by
            // the add call is only visible here if that call writes it back into the same
            // instance.
            return Content(JsonHelper.SerializeObject(new JsonResultViewModel { Result = JsonResultType.Success, Data = items }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        /// <summary>
        /// Updates the specified extended property of a computer.
        /// </summary>
        /// <param name="items">The extended property to update.</param>
        /// <remarks>URL: ~/ExtendedProperties/UpdateNodeExtendedProperty</remarks>
        [ToolOperationAuthorize(ToolOperation.Consultation, ToolOperation.Update), JsonErrorHandler(false)]
        public async Task<ContentResult> UpdateNodeExtendedProperty(ExtendedPropertyModel items)
        {
            return await UpdateExtendedProperty(items, SecurityMemberType.Computer);
        }

        /// <summary>
        /// Updates the specified extended property of a group.
        /// </summary>
        /// <param name="items">The extended property to update.</param>
        /// <remarks>URL: ~/ExtendedProperties/UpdateGroupExtendedProperty</remarks>
        [ToolOperationAuthorize(ToolOperation.Consultation, ToolOperation.Update), JsonErrorHandler(false)]
        public async Task<ContentResult> UpdateGroupExtendedProperty(ExtendedPropertyModel items)
        {
            return await UpdateExtendedProperty(items, SecurityMemberType.Group);
        }

        /// <summary>
        /// Updates the specified extended property of a user.
        /// </summary>
        /// <param name="items">The extended property to update.</param>
        /// <remarks>URL: ~/ExtendedProperties/UpdateUserExtendedProperty</remarks>
        [ToolOperationAuthorize(ToolOperation.Consultation, ToolOperation.Update), JsonErrorHandler(false)]
        public async Task<ContentResult> UpdateUserExtendedProperty(ExtendedPropertyModel items)
        {
            return await UpdateExtendedProperty(items, SecurityMemberType.User);
        }

        /// <summary>
        /// Updates the specified extended property.
        /// </summary>
        /// <param name="items">The extended property to update.</param>
        /// <param name="securityMemberType">The associated security element.</param>
        private async Task<ContentResult> UpdateExtendedProperty(ExtendedPropertyModel items, SecurityMemberType securityMemberType)
        {
            await ExtendedPropertiesActions.UpdateExtendedProperty(items, securityMemberType);
            // As with adding, the posted model is returned unchanged inside a success envelope;
            // the page receives what it sent, not a fresh read of the stored property.
            return Content(JsonHelper.SerializeObject(new JsonResultViewModel { Result = JsonResultType.Success, Data = items }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        /// <summary>
        /// Deletes the specified extended properties of computers.
        /// </summary>
        /// <param name="items">The extended properties to delete.</param>
        /// <remarks>URL: ~/ExtendedProperties/DeleteNodeExtendedProperties</remarks>
        [ToolOperationAuthorize(ToolOperation.Consultation, ToolOperation.Update)]
        public async Task<ContentResult> DeleteNodeExtendedProperties(List<CustomPropertyMessage> items)
        {
            return await DeleteExtendedProperties(items, SecurityMemberType.Computer);
        }

        /// <summary>
        /// Deletes the specified extended properties of groups.
        /// </summary>
        /// <param name="items">The extended properties to delete.</param>
        /// <remarks>URL: ~/ExtendedProperties/DeleteGroupExtendedProperties</remarks>
        [ToolOperationAuthorize(ToolOperation.Consultation, ToolOperation.Update)]
        public async Task<ContentResult> DeleteGroupExtendedProperties(List<CustomPropertyMessage> items)
        {
            return await DeleteExtendedProperties(items, SecurityMemberType.Group);
        }

        /// <summary>
        /// Deletes the specified extended properties of users.
        /// </summary>
        /// <param name="items">The extended properties to delete.</param>
        /// <remarks>URL: ~/ExtendedProperties/DeleteUserExtendedProperties</remarks>
        [ToolOperationAuthorize(ToolOperation.Consultation, ToolOperation.Update)]
        public async Task<ContentResult> DeleteUserExtendedProperties(List<CustomPropertyMessage> items)
        {
            return await DeleteExtendedProperties(items, SecurityMemberType.User);
        }

        /// <summary>
        /// Deletes the specified extended properties and returns the remaining ones.
        /// </summary>
        /// <param name="items">The extended properties to delete.</param>
        /// <param name="securityMemberType">The associated security element.</param>
        private async Task<ContentResult> DeleteExtendedProperties(List<CustomPropertyMessage> items, SecurityMemberType securityMemberType)
        {
            // The delete runs before the re-read, so the returned list already excludes the
            // removed properties; reversing the two awaits would send the client the stale list.
            // Unlike add and update, this action has no JsonErrorHandler attribute, and its
            // response is serialized without the camel-case conversion used elsewhere, so property
            // names keep their server-side casing.
            await ExtendedPropertiesActions.DeleteExtendedProperties(items, securityMemberType);
            var result = new JsonResultViewModel { Result = JsonResultType.Success };
            // The full list for the member type is fetched again after deletion instead of
            // trimming the posted items, so the page redraws from the stored state even when some
            // of the posted items did not match anything.
            result.Data = await ExtendedPropertiesActions.GetExtendedProperties(securityMemberType);
            return Content(JsonHelper.SerializeObjectWithoutCamel(result, DateParseHandling.DateTime).ToString(), "application/json");
        }

        /// <summary>
        /// Loads the view where the extended properties log entries can be seen.
        /// </summary>
        /// <param name="key">The key of the extended property to which the displayed logs are related to.</param>
        /// <param name="type">The associated security element</param>
        /// <returns>Returns the value of "PartialView" method.</returns>
        /// <remarks>URL: ~/ExtendedProperties/ShowExtendedPropertyHistory</remarks>
        [ValidateInput(false), ToolOperationAuthorize(ToolOperation.Consultation, ToolOperation.History)]
        public async Task<ActionResult> ShowExtendedPropertyHistory(string key, SecurityMemberType type)
        {
            // Input validation is switched off for this action so that a key containing
            // markup-like characters can still reach the log lookup; the key is passed on
            // unchanged and also handed to the panel.
            var entries = await ExtendedPropertiesActions.GetExtendedPropertyLog(key, type);
            var panel = new ExtendedPropertyHistoryPanel(entries, key);
            return PartialView(StringResources.LookupString(1561937364), panel);
        }

        /// <summary>
        /// Loads the view where all the extended properties log entries can be seen.
        /// </summary>
        /// <returns>Returns the value of "PartialView" method.</returns>
        /// <remarks>URL: ~/ExtendedProperties/ShowAllExtendedPropertiesHistory</remarks>
        [ToolOperationAuthorize(ToolOperation.Consultation, ToolOperation.History)]
        public async Task<ActionResult> ShowAllExtendedPropertiesHistory()
        {
            var entries = await ExtendedPropertiesActions.GetAllExtendedPropertyLog();
            // A null key marks the panel as showing the log for every extended property rather
            // than for a single key.
            var panel = new ExtendedPropertyHistoryPanel(entries, null);
            return PartialView(StringResources.LookupString(1561937364), panel);
        }
    }
}
