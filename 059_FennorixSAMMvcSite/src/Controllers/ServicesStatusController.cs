using System.Threading.Tasks;
using System.Web.Mvc;
using Fennorix.Common;
using Fennorix.SAM.Mvc.Site.Helpers.Handlers;
using Fennorix.SAM.Mvc.Site.ViewModels.Panels;
using Qframework.Web.Mvc.Handlers;

namespace Fennorix.SAM.Mvc.Site.Controllers
{
    /// <summary>
    /// The services status page: the services registered with the installation, read through the
    /// Backend API's SAM operations (ServicesStatusActions).
    /// </summary>
    public class ServicesStatusController : SAMController
    {
        /// <remarks>URL: ~/ServicesStatus/ShowServicesStatus</remarks>
        [ToolOperationAuthorize(ToolOperation.Consultation), JsonErrorHandler(false)]
        public async Task<ActionResult> ShowServicesStatus()
        {
            var services = await ServicesStatusActions.GetServices();
            return PartialView(Constants.Views.TenantList, new ServiceStatusListPanel(services));
        }
    }
}
