using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's data source operations of the Backend API.
    /// </summary>
    public partial class DataSourceActions : FennorixActions
    {
        public DataSourceActions()
        {
        }

        public DataSourceActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }
    }
}
