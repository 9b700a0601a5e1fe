using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.Common;
using Qframework.BusinessLayer.Messages.Lists;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The lists of the view types the list web part reads by their names ("Get" and the view's type, 065 PackageInfo):
    /// a tasks overview holds the current tasks by addressee, as the portal reads it; a view of type All every task by
    /// addressee, responded or not, whose rows give the flow, task and addressee columns a view may name.
    /// </summary>
    public partial class WebSiteController
    {
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage)]
        [HttpPost]
        public ListResponse GetTasksOverview(PackageListRequest req)
        {
            return PackageLists.GetTasksTo(req);
        }

        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage)]
        [HttpPost]
        public ListResponse GetAll(PackageListRequest req)
        {
            return PackageLists.GetAllTasksTo(req);
        }
    }
}
