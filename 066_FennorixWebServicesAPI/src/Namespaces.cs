// The ASMX services (065) use this assembly's message classes and their Transformer conversions.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Fennorix.Web.Services")]

// Lets the `using` lines of StatusController, WebTenantController, UserTaskLoadResponse, WebChartController and
// WebListController resolve;
// the namespaces hold no type those files use.
namespace Qframework.BusinessLayer.Messages.SecurityMessages
{
}

namespace Fennorix.BusinessLayer.Messages.Administration
{
}

namespace Fennorix.BusinessLayer.Models.Flows
{
}

namespace Fennorix.BusinessLayer.Models.Tasks
{
}

namespace Fennorix.Mvc.Controllers
{
}

namespace Fennorix.Web.Utils
{
}

namespace Fennorix.Web.Services.Mvc.Utils
{
}

namespace Fennorix.BusinessLayer.Models.Users
{
}

namespace Fennorix.Web.ServicesAPI.Shared
{
}

