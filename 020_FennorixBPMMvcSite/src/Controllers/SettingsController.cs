/*
 * Serves two groups of settings endpoints: tool security roles and the user's time zone. The
 * security actions need Execute permission and hand reading and saving to BackendActions,
 * returning either a partial view or an OK JSON envelope. The time zone actions need only Read
 * permission and accept an IANA or Windows zone id. Save and lookup both convert IANA ids to
 * Windows ids first, then end in ReturnContent, which resolves the id and serializes the zone.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using Fennorix.BPM.Mvc.Site.Handlers;
using Fennorix.BPM.Mvc.Site.ViewModels.Panels;
using Fennorix.Common;
using Fennorix.Mvc.Configuration;
using Fennorix.Shared.Mvc.Site.Models;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using TimeZoneConverter;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    public class SettingsController : BPMController
    {
        /// <summary>
        /// Shared by every JSON response so clients parse the content as JSON.
        /// </summary>
        private const string JsonContentType = "application/json";

        [HttpGet]
        [ToolOperationAuthorize(ToolOperation.Execute)]
        public async Task<ActionResult> ShowToolSecurityConfiguration()
        {
            var result = await BackendActions.GetToolSettings();
            // The panel combines the fetched settings with the tool name from the current
            // session's connector.
            var viewModel = new ToolSecurityConfigurationPanel(result, SessionManager.Connector.ToolName);
            return PartialView("~/Views/Orchestrator/Settings/ToolSecurityConfiguration/_Panel.cshtml", viewModel);
        }

        [ToolOperationAuthorize(ToolOperation.Execute)]
        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ContentResult> GetToolSettings()
        {
            var result = await BackendActions.GetToolSettings();
            return Content(ControllersHelper.SerializeOkJson(this, result, string.Empty), JsonContentType);
        }

        [HttpPost]
        [JsonErrorHandler(false)]
        [ValidateInput(false)]
        [ToolOperationAuthorize(ToolOperation.Execute)]
        public async Task<ContentResult> SaveToolSecurityConfiguration(List<SecurityRoleModel> toolSecurityConfiguration)
        {
            await BackendActions.UpdateToolSettings(toolSecurityConfiguration);
            // Null data in the OK envelope signals success with no payload.
            return Content(ControllersHelper.SerializeOkJson(this, null, string.Empty), JsonContentType);
        }

        [ValidateInput(false)]
        [JsonErrorHandler(false)]
        [ToolOperationAuthorize(ToolOperation.Read)]
        [HttpGet]
        public ActionResult ShowChangeTimeZone()
        {
            var viewModel = new BPMTimeZoneViewModel();
            return this.PartialView("~/Views/Orchestrator/Settings/TimeZone/_Panel.cshtml", viewModel);
        }

        [JsonErrorHandler(false)]
        [HttpPost]
        [ValidateInput(false)]
        [ToolOperationAuthorize(ToolOperation.Read)]
        public ActionResult SaveTimeZonePreference(TimeZoneConfigurationModel timeZonePreferenceConfiguration)
        {
            // When IanaFormat is set, an id such as "Europe/Paris" becomes the Windows id "Romance
            // Standard Time"; both the stored preference and the lookup use the converted value.
            if (timeZonePreferenceConfiguration.IanaFormat)
            {
                timeZonePreferenceConfiguration.Timezone = TZConvert.IanaToWindows(timeZonePreferenceConfiguration.Timezone);
            }

            // Stored before ReturnContent, so the response describes the id that was just saved.
            UserTimeZoneInfo.SetTimeZonePreference(timeZonePreferenceConfiguration.Timezone);
            return ReturnContent(timeZonePreferenceConfiguration.Timezone);
        }

        [ValidateInput(false)]
        [ToolOperationAuthorize(ToolOperation.Read)]
        [HttpGet]
        [JsonErrorHandler(false)]
        public ContentResult GetTimeZoneById(TimeZoneConfigurationModel timeZonePreferenceConfiguration)
        {
            // Same conversion as in the save action, but nothing is stored; this is a lookup only.
            if (timeZonePreferenceConfiguration.IanaFormat)
            {
                timeZonePreferenceConfiguration.Timezone = TZConvert.IanaToWindows(timeZonePreferenceConfiguration.Timezone);
            }

            return ReturnContent(timeZonePreferenceConfiguration.Timezone);
        }

        /// <summary>
        /// Resolves the id through TimeZoneHelper and wraps the zone in a serializable form before
        /// adding it to the OK envelope.
        /// </summary>
        private ContentResult ReturnContent(string providedTimezone)
        {
            var serializableResult = new TimeZoneInfoSerializable(TimeZoneHelper.GetTimeZoneById(providedTimezone));
            return this.Content(ControllersHelper.SerializeOkJson(this, serializableResult, string.Empty), JsonContentType);
        }
    }
}
