using Fennorix.BusinessLayer;
using Fennorix.BusinessLayer.Messages;
using Fennorix.BusinessLayer.Messages.Multitenancy.Request;
using Fennorix.BusinessLayer.Messages.Multitenancy.Response;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Common;
using Fennorix.Common.Configuration;
using Fennorix.Mvc;
using Fennorix.Mvc.Configuration;
using Fennorix.Mvc.Localization;
using Fennorix.Mvc.SessionManagement;
using Fennorix.GARVAVIK.Mvc.Site.ViewModels.Panels;
using Fennorix.SAM.Mvc.Site.Helpers.Handlers;
using Fennorix.SAM.Mvc.Site.ViewModels.Panels;
using Fennorix.Shared.Mvc.BusinessLayer.ActionsProvider;
using Fennorix.Shared.Mvc.BusinessLayer.ActionsProvider.Implementations;
using Fennorix.Shared.Mvc.Site.Controllers;
using Fennorix.Shared.Mvc.Site.Models;
using Fennorix.SAM.Mvc.Site.ViewModels.Shared;
using Qframework.Common;
using Qframework.Common.Configuration;
using Qframework.Common.Multitenancy;
using Qframework.Web.Components;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Controls;
using Qframework.Web.Mvc.Exceptions;
using Qframework.Web.Mvc.Handlers;
using Qframework.Web.Mvc.Helpers;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Multitenancy;
using Qframework.Web.Mvc.Optimization;
using Qframework.Web.Mvc.SessionManagement;
using Qframework.BusinessLayer.Messages.Request;
using Qframework.BusinessLayer.Models;
using Qframework.BusinessLayer.Models.Security;
using Qframework.Common.Diagnostics;
using Qframework.Common.Security;
using Qframework.Web.Mvc.Configuration;
using Qframework.Web.Mvc.Models.GridModel;
using Qframework.Web.Shared.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using TimeZoneConverter;

namespace Fennorix.SAM.Mvc.Site.Controllers
{
	public class SettingsController : SAMController
	{
		#region Tool's permissions configuration

		/// <summary>
		/// Gets the tool security configuration.
		/// </summary>
		/// <returns>The Structure to be show on the view.</returns>
		[ToolOperationAuthorize(ToolOperation.ToolPermissionsManagement)]
		[HttpGet]
		public async Task<ActionResult> ShowToolSecurityConfiguration()
		{
			var securityRoleModels = await BackendActions.GetToolSettings();
			// The tool name is taken from the session connector, so the panel shows the settings
			// of the tool this session is using.
			var panel = new ToolSecurityConfigurationPanel(securityRoleModels, SessionManager.Connector.ToolName);
			return PartialView(Constants.Views.ToolSecurityConfiguration, panel);
		}

		/// <summary>
		/// Gets the tool security configuration.
		/// </summary>
		/// <returns>The Structure to be show on the view.</returns>
		[ToolOperationAuthorize(ToolOperation.ToolPermissionsManagement)]
		[HttpGet]
		[JsonErrorHandler]
		public async Task<ContentResult> GetToolSettings()
		{
			var securityRoleModels = await BackendActions.GetToolSettings();
			// This returns the same data as ShowToolSecurityConfiguration, but as JSON instead of
			// a rendered panel.
			return Content(ControllersHelper.SerializeOkJson(this, securityRoleModels, string.Empty), Constants.MimeTypes.Json);
		}

		/// <summary>
		/// Save the tool security configuration.
		/// </summary>
		/// <param name="toolSecurityConfiguration">Granular information.</param>
		/// <returns>Content result</returns>
		[ToolOperationAuthorize(ToolOperation.ToolPermissionsManagement)]
		[JsonErrorHandler]
		[ValidateInput(false)]
		[HttpPost]
		public async Task<ContentResult> SaveToolSecurityConfiguration(
			List<SecurityRoleModel> toolSecurityConfiguration)
		{
			// The whole role list is sent to the backend in one call. A backend failure becomes a
			// JSON error through JsonErrorHandler.
			await BackendActions.UpdateToolSettings(toolSecurityConfiguration);

			// A null payload is sent back, so the client only learns that the save succeeded.
			return Content(ControllersHelper.SerializeOkJson(this, null, string.Empty), Constants.MimeTypes.Json);
		}
		#endregion

		#region Tenant Configuration

		/// <summary>
		/// Shows the Tenant List.
		/// </summary>
		/// <returns>Partial view with a list of Tenants</returns>
		[ToolOperationAuthorize(ToolOperation.Read)]
		public async Task<ActionResult> ShowTenantList()
		{
			var tenants = await MultitenancyActions.GetTenants();
			// The Create permission is passed in because a user with only Read may see the list,
			// so the panel needs to know whether to offer tenant creation.
			var viewModel = new TenantListPanel(tenants,
				SessionManager.ContainsToolOperation(ToolOperation.Create));
			return PartialView(Constants.Views.TenantList, viewModel);
		}

		/// <summary>
		/// Gets all created Tenants.
		/// </summary>
		/// <returns>A list of Tenants</returns>
		[ToolOperationAuthorize(ToolOperation.Read)]
		public async Task<ActionResult> GetTenants()
		{
			var tenants = await MultitenancyActions.GetTenants();
			// The tenants are shaped the same way as the table rows in the list panel, so this
			// JSON matches the rows ShowTenantList renders.
			var responseTenants = TenantListPanel.GetTableDataList(tenants);

			return Content(ControllersHelper.SerializeOkJson(this, responseTenants, string.Empty), Constants.MimeTypes.Json);
		}

		/// <summary>
		/// Checks if it is the default Tenant.
		/// </summary>
		/// <returns>A ContentResult</returns>
		[ToolOperationAuthorize(ToolOperation.Read)]
		[JsonErrorHandler]
		[HttpGet]
		public async Task<ContentResult> IsDefaultTenant()
		{
			var tenantId = await SessionManager.ResolveTenantIdAsync();
			// The default tenant is found by comparing ids. The JSON body is just true or false.
			var isDefault = tenantId == TenantConfig.DefaultTenantId;
			return Content(ControllersHelper.SerializeOkJson(this, isDefault, string.Empty), Constants.MimeTypes.Json);
		}

		/// <summary>
		/// Shows a Tenant form
		/// </summary>
		/// <param name="tenantId">A Unique Id</param>
		/// <param name="readOnly">Read-only indicator</param>
		/// <returns>TenantPanel</returns>
		[ToolOperationAuthorize(ToolOperation.Read)]
		public async Task<ActionResult> ShowTenant(Guid tenantId, bool readOnly)
		{
			// An empty Guid means a new tenant is being created. An empty, editable create panel
			// is returned and no backend lookup is made, so readOnly is ignored here.
			if (tenantId == Guid.Empty)
			{
				var emptyPanel = new CreateTenantPanel(new TenantModel(), false);
				return PartialView(Constants.Views.Tenant, emptyPanel);
			}
			var tenant = await MultitenancyActions.GetTenant(tenantId);
			var panel = new TenantPanel(tenant, readOnly);
			return PartialView(Constants.Views.Tenant, panel);
		}

		/// <summary>
		/// Adds a new Tenant
		/// </summary>
		/// <param name="tenantRequest">new Tenant request</param>
		/// <returns>Content result</returns>
		[ToolOperationAuthorize(ToolOperation.Read, ToolOperation.Create)]
		[JsonErrorHandler]
		[HttpPost]
		public async Task<ActionResult> AddTenant(CreateTenantRequest tenantRequest)
		{
			// Any client-sent id is cleared so the caller cannot choose the new tenant's id; the
			// tenant is always added with Guid.Empty as its id.
			tenantRequest.Tenant.Id = Guid.Empty;
			// The protocol comes from the URL of this request, so a tenant added over plain http
			// is sent as "http" and one added over https as "https".
			tenantRequest.Protocol = Request.Url.Scheme;
			await MultitenancyActions.AddTenant(tenantRequest);
			return Content(ControllersHelper.SerializeOkJson(this, null, string.Empty), Constants.MimeTypes.Json);
		}

		/// <summary>
		/// Updates a Tenant
		/// </summary>
		/// <param name="tenant">The tenant to be updated</param>
		/// <returns>Content result</returns>
		[ToolOperationAuthorize(ToolOperation.Read, ToolOperation.Create)]
		[JsonErrorHandler]
		[HttpPost]
		public async Task<ActionResult> UpdateTenant(TenantModel tenant)
		{
			await MultitenancyActions.UpdateTenant(tenant);
			return Content(ControllersHelper.SerializeOkJson(this, null, string.Empty), Constants.MimeTypes.Json);
		}

		/// <summary>
		/// Enables a tenant
		/// </summary>
		/// <param name="tenant">The tenant to be enabled</param>
		/// <returns>Content result</returns>
		[HttpPost]
		[ToolOperationAuthorize(ToolOperation.Read, ToolOperation.Create)]
		[JsonErrorHandler]
		public async Task<ContentResult> EnableTenant(TenantModel tenant)
		{
			// Only the Id is used, so any other posted tenant fields are ignored.
			await MultitenancyActions.EnableTenant(tenant.Id);
			return Content(ControllersHelper.SerializeOkJson(this, null, string.Empty), Constants.MimeTypes.Json);
		}

		/// <summary>
		/// Disables a tenant
		/// </summary>
		/// <param name="tenant">The tenant to be disabled</param>
		/// <returns>Content result</returns>
		[HttpPost]
		[JsonErrorHandler]
		[ToolOperationAuthorize(ToolOperation.Read, ToolOperation.Create)]
		public async Task<ContentResult> DisableTenant(TenantModel tenant)
		{
			// Only the Id is used, so any other posted tenant fields are ignored.
			await MultitenancyActions.DisableTenant(tenant.Id);
			return Content(ControllersHelper.SerializeOkJson(this, null, string.Empty), Constants.MimeTypes.Json);
		}

		/// <summary>
		/// Removes the received tenant
		/// </summary>
		/// <param name="tenant">The tenant to be deleted</param>
		/// <returns>Content result</returns>
		[HttpPost]
		[JsonErrorHandler]
		[ToolOperationAuthorize(ToolOperation.Read, ToolOperation.Create)]
		public async Task<ContentResult> DeleteTenant(TenantModel tenant)
		{
			// Only the Id is used, so any other posted tenant fields are ignored.
			await MultitenancyActions.DeleteTenant(tenant.Id);
			return Content(ControllersHelper.SerializeOkJson(this, null, string.Empty), Constants.MimeTypes.Json);
		}
		#endregion

		/// <summary>
		/// Renders the SAM Time Zone Panel.
		/// </summary>
		/// <returns>A partial view with the panel information.</returns>
		[ValidateInput(false)]
		[ToolOperationAuthorize(ToolOperation.Read)]
		[JsonErrorHandler]
		[HttpGet]
		public ActionResult ShowChangeTimeZone()
		{
			var model = new SAMTimeZonePanel();
			return PartialView(@"SettingsController/Panel/SAMTimeZone", model);
		}

		/// <summary>
		/// Saves the timezone preference of the user.
		/// </summary>
		/// <param name="timeZonePreferenceConfiguration">Timezone configuration.</param>
		/// <returns>Text Content.</returns>
		[ValidateInput(false)]
		[ToolOperationAuthorize(ToolOperation.Read)]
		[JsonErrorHandler]
		[HttpPost]
		public ActionResult SaveTimeZonePreference(TimeZoneConfigurationModel timeZonePreferenceConfiguration)
		{
			// Clients may send either an IANA id or a Windows id. Only IANA ids this machine does
			// not name its zones by are converted (under Mono the zones are the IANA ids). For
			// example, on Windows "Europe/Madrid" becomes "Romance Standard Time".
			if(timeZonePreferenceConfiguration.IanaFormat && !TimeZoneInfo.GetSystemTimeZones().Any(z => z.Id == timeZonePreferenceConfiguration.Timezone))
			{
				// TZConvert throws on an IANA id it cannot map, so nothing is stored in that case.
				timeZonePreferenceConfiguration.Timezone = TZConvert.IanaToWindows(timeZonePreferenceConfiguration.Timezone);
			}
			// The stored preference is the converted id.
			UserTimeZoneInfo.SetTimeZonePreference(timeZonePreferenceConfiguration.Timezone);
			// The reply carries the zone as looked up again from the stored id, not the raw value
			// that was posted.
			return GetResult(timeZonePreferenceConfiguration.Timezone);
		}

		/// <summary>
		/// Gets information about a Timezone By its Id
		/// </summary>
		/// <param name="timeZonePreferenceConfiguration">Timezone configuration.</param>
		/// <returns>Content result</returns>
		[ValidateInput(false)]
		[JsonErrorHandler]
		[HttpGet]
		[ToolOperationAuthorize(ToolOperation.Read)]
		public ContentResult GetTimeZoneById(TimeZoneConfigurationModel timeZonePreferenceConfiguration)
		{
			// This does the same conversion as SaveTimeZonePreference, so both endpoints accept
			// the same input, but here nothing is stored.
			if(timeZonePreferenceConfiguration.IanaFormat && !TimeZoneInfo.GetSystemTimeZones().Any(z => z.Id == timeZonePreferenceConfiguration.Timezone))
			{
				timeZonePreferenceConfiguration.Timezone = TZConvert.IanaToWindows(timeZonePreferenceConfiguration.Timezone);
			}
			return GetResult(timeZonePreferenceConfiguration.Timezone);
		}

		/// <summary>
		/// Gets result back as a <see cref="ContentResult"/>.
		/// </summary>
		/// <param name="tzId">The tz identifier.</param>
		/// <returns>A <see cref="ContentResult"/> with time zone information.</returns>
		private ContentResult GetResult(string tzId)
		{
			// The id is looked up as this machine names its zones, because both callers convert
			// IANA ids before calling this.
			var tz = TimeZoneHelper.GetTimeZoneById(tzId);
			// The zone is wrapped in an object so the JSON shape is { TimezoneInfo: ... } instead
			// of the bare zone.
			var result = new
			{
				TimezoneInfo = tz
			};
			return Content(ControllersHelper.SerializeOkJson(this, result, string.Empty), Constants.MimeTypes.Json);
		}
	}
}
