using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Mvc.Actions;
using Fennorix.SAM.Mvc.Models;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.SAM.Mvc.Actions
{
    /// <summary>
    /// Calls the Backend API's system parameter operations by name through the session manager's connector.
    /// </summary>
    public class SystemParametersActions : WebActions
    {
        public SystemParametersActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }

        public Task<List<SystemParameterModel>> GetSystemParameters() => SessionManager.Connector.GetAsync<List<SystemParameterModel>>("GetSystemParameters");

        /// <summary>
        /// Parameters are addressed by name, not by id.
        /// </summary>
        public Task<SystemParameterModel> GetSystemParameter(string name) => SessionManager.Connector.GetAsync<SystemParameterModel>("GetSystemParameter", new { name });

        /// <summary>
        /// Updates post a request model rather than the parameter itself.
        /// </summary>
        public Task UpdateSystemParameter(UpdateSystemParameterRequestModel requestModel) => SessionManager.Connector.PostAsync("UpdateSystemParameter", requestModel);

        public Task<SystemParameterLogEntriesModel> GetSystemParameterLog(string name) => SessionManager.Connector.GetAsync<SystemParameterLogEntriesModel>("GetSystemParameterLog", new { name });

        /// <summary>
        /// The log of all parameters takes no name.
        /// </summary>
        public Task<SystemParameterLogEntriesModel> GetAllSystemParametersLog() => SessionManager.Connector.GetAsync<SystemParameterLogEntriesModel>("GetAllSystemParametersLog");

        /// <summary>
        /// logDate goes as the caller's string, unparsed, together with the parameter name.
        /// </summary>
        public Task<SystemParameterFileModel> GetSystemParameterLogImage(string name, string logDate) =>
            SessionManager.Connector.GetAsync<SystemParameterFileModel>("GetSystemParameterLogImage", new { name, logDate });
    }
}
