/*
 * Serves the system parameter screens as partial views and JSON: listing parameters, showing or
 * editing one, uploading a file as a parameter value, viewing change history and downloading a
 * logged image. Each action fetches data through SystemParametersActions, wraps it in a panel view
 * model and renders it. Permissions read from SessionManager decide whether panels are shown
 * read-only. Both update actions write first and then read the parameter back, so the JSON reply
 * holds the stored state.
 */
namespace Fennorix.SAM.Mvc.Site.Controllers
{
    using System.Threading.Tasks;
    using System.Web;
    using System.Web.Mvc;
    using Fennorix.BusinessLayer.Models;
    using Fennorix.BusinessLayer.Models.Configuration;
    using Fennorix.Common;
    using Fennorix.SAM.Mvc.Site.Helpers.Handlers;
    using Fennorix.SAM.Mvc.Site.Properties;
    using Fennorix.SAM.Mvc.Site.ViewModels.Panels;
    using Qframework.Common.Exceptions;
    using Qframework.Web.Mvc;
    using Qframework.Web.Mvc.Handlers;

    public class SystemParametersController : SAMController
    {
        [ToolOperationAuthorize(ToolOperation.None)]
        public async Task<ActionResult> ShowSystemParameters()
        {
            var systemParameters = await this.SystemParametersActions.GetSystemParameters();
            // The panel gets both permission flags; access needs only ToolOperation.None, so users
            // without Modification can still open the list but see it read-only.
            var systemParameterListPanel = new SystemParameterListPanel(systemParameters, this.SessionManager.ContainsToolOperation(ToolOperation.Monitoring), this.SessionManager.ContainsToolOperation(ToolOperation.Modification));
            if (!this.SessionManager.ContainsToolOperation(ToolOperation.Modification))
            {
                systemParameterListPanel.SetReadOnlyMode();
            }

            return this.PartialView("_SystemParameterListPanel", systemParameterListPanel);
        }

        [ToolOperationAuthorize(ToolOperation.None)]
        public async Task<ActionResult> ShowSystemParameter(string systemParameterName, bool readOnly)
        {
            var systemParameter = await this.SystemParametersActions.GetSystemParameter(systemParameterName);
            var systemParameterPanel = new SystemParameterPanel(systemParameter);
            // The caller's readOnly flag can only restrict: without Modification the panel is
            // read-only even when readOnly is false.
            if (readOnly || !this.SessionManager.ContainsToolOperation(ToolOperation.Modification))
            {
                systemParameterPanel.SetReadOnlyMode();
            }

            return this.PartialView("_SystemParameterPanel", systemParameterPanel);
        }

        [ToolOperationAuthorize(ToolOperation.None, ToolOperation.Modification)]
        [JsonErrorHandler(false)]
        [HttpPost]
        [ValidateInput(false)]
        public async Task<ContentResult> UpdateSystemParameter(UpdateSystemParameterRequestModel requestModel)
        {
            await this.SystemParametersActions.UpdateSystemParameter(requestModel);
            // The parameter is read back after the update, so the response carries what was stored
            // rather than echoing the request.
            var systemParameter = await this.SystemParametersActions.GetSystemParameter(requestModel.Name);
            return this.Content(ControllersHelper.SerializeOkJson(this, systemParameter, string.Empty), "application/json");
        }

        [ToolOperationAuthorize(ToolOperation.None, ToolOperation.Monitoring)]
        public async Task<ActionResult> ShowSystemParameterHistory(string systemParameterName)
        {
            var systemParameterLog = await this.SystemParametersActions.GetSystemParameterLog(systemParameterName);
            var systemParameterHistoryPanel = new SystemParameterHistoryPanel(systemParameterLog, systemParameterName);
            // History is rendered through the same partial view name as the single-parameter
            // panel.
            return this.PartialView("_SystemParameterPanel", systemParameterHistoryPanel);
        }

        [ToolOperationAuthorize(ToolOperation.None, ToolOperation.Monitoring)]
        public async Task<ActionResult> ShowAllSystemParametersHistory()
        {
            var systemParametersLog = await this.SystemParametersActions.GetAllSystemParametersLog();
            // A null name tells the history panel that it holds entries for every parameter, not
            // just one.
            var systemParameterHistoryPanel = new SystemParameterHistoryPanel(systemParametersLog, null);
            return this.PartialView("_SystemParameterPanel", systemParameterHistoryPanel);
        }

        [HttpPost]
        [ToolOperationAuthorize(ToolOperation.None, ToolOperation.Modification)]
        [JsonErrorHandler(false)]
        public async Task<ContentResult> UpdateFileSystemParameter(UpdateSystemParameterRequestModel requestModel)
        {
            // Only the first uploaded file is used; a request with no file raises a
            // FunctionalException carrying the FileNotFound resource text.
            var file = this.HttpContext.Request.Files.Count > 0 ? this.HttpContext.Request.Files[0] : throw new Qframework.Common.Exceptions.FunctionalException(Resources.FileNotFound);

            var fileTextSerialized = Fennorix.SAM.Mvc.Site.Helpers.FileUploaderHelper.TransformFileToSerializedBase64String(file);
            // The uploaded file's Base64 content replaces any ParameterValue sent by the client.
            requestModel.ParameterValue = fileTextSerialized;
            await this.SystemParametersActions.UpdateSystemParameter(requestModel);

            var systemParameter = await this.SystemParametersActions.GetSystemParameter(requestModel.Name);

            return this.Content(ControllersHelper.SerializeOkJson(this, systemParameter, string.Empty), "application/json");
        }

        [ToolOperationAuthorize(ToolOperation.None, ToolOperation.Monitoring)]
        [HttpGet]
        public async Task<FileResult> GetSystemParameterLogImage(string systemParameterName, string logDate)
        {
            var systemParameterLogImage = await this.SystemParametersActions.GetSystemParameterLogImage(systemParameterName, logDate);
            // The logged image is stored as Base64; a malformed string makes
            // Convert.FromBase64String throw a FormatException.
            var fileBytes = System.Convert.FromBase64String(systemParameterLogImage.Base64);
            // The content type joins a resource prefix with the stored extension, and the download
            // name joins parameter name, logDate and extension without separators: "Logo", "X" and
            // ".png" give "LogoX.png".
            return this.File(fileBytes, CommonResources.TextFiles + systemParameterLogImage.ExtensionFile, systemParameterName + logDate + systemParameterLogImage.ExtensionFile);
        }
    }
}
