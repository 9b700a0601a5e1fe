using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's package operations of the Backend API.
    /// </summary>
    public class PackageActions : FennorixActions
    {
        public PackageActions()
        {
        }

        public PackageActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }
    }
}
