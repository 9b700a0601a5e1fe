using System;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Templates;

namespace Fennorix.Web.Mvc
{
    public partial class DashboardActions
    {
        public Task<CustomDashboardMessage> GetPackageCustomDashboardWithPermissionsAndContent(Guid customDashboardId)
        {
            return SessionManager.Connector.GetAsync<CustomDashboardMessage>("GetCustomDashboardWithPermissionsAndContent", new { customDashboardId });
        }
    }
}
