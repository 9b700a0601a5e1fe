// Lets the `using` lines of WebLists and WebOrganization resolve; the namespaces hold no type those files use.
namespace Fennorix.Web.Services.BusinessLogic
{
}

namespace Fennorix.Web.Common
{
}

namespace Fennorix.BusinessLayer.Messages.Node
{
}
