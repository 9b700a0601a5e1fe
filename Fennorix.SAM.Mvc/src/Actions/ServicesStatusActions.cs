using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.Mvc.Actions;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.SAM.Mvc.Actions
{
    /// <summary>
    /// Calls the Backend API's system administration operations by name through the session manager's connector.
    /// </summary>
    public class ServicesStatusActions : WebActions
    {
        public ServicesStatusActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }

        /// <summary>
        /// The services registered with the installation.
        /// </summary>
        public Task<List<ServiceInfoModel>> GetServices() => SessionManager.Connector.GetAsync<List<ServiceInfoModel>>("GetRegisteredServices");
    }
}
