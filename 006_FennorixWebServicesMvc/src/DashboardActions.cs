/*
 * Adds one call to the base dashboard actions: it sends a custom dashboard request under
 * "GetCustomDashboards" as a Put body and returns the list the connector yields.
 */
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Services.Mvc
{
    public class DashboardActions : Fennorix.Web.Mvc.DashboardActions
    {
        public DashboardActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }

        public List<CustomDashboardMessage> GetPackageCustomDashboards(CustomDashboardRequest req)
        {
            return SessionManager.Connector.Put<List<CustomDashboardMessage>>("GetCustomDashboards", req);
        }
    }
}
