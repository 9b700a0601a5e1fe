using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's organization operations of the Backend API.
    /// </summary>
    public class OrganizationActions : FennorixActions
    {
        public OrganizationActions()
        {
        }

        public OrganizationActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }
    }
}
