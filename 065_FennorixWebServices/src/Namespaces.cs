// The message classes and Transformer of 066, compiled here, for the services' files; the names that the services'
// other `using` lines also hold stand for 066's, NotifierMessage for the Backend API's, whose constructor WebOrganization calls.
global using Fennorix.Web.ServicesAPI.Messages;
global using ExtendedPropertyMessage = Fennorix.Web.ServicesAPI.Messages.ExtendedPropertyMessage;
global using GroupMessage = Fennorix.Web.ServicesAPI.Messages.GroupMessage;
global using NotifierMessage = Fennorix.BusinessLayer.Messages.Organization.NotifierMessage;
global using OrganizationNodeMessage = Fennorix.Web.ServicesAPI.Messages.OrganizationNodeMessage;
global using SecurityMemberMessage = Fennorix.Web.ServicesAPI.Messages.SecurityMemberMessage;
global using SecurityProviderMessage = Fennorix.Web.ServicesAPI.Messages.SecurityProviderMessage;
global using SecurityRoleMessage = Fennorix.Web.ServicesAPI.Messages.SecurityRoleMessage;
global using SimpleUserMessage = Fennorix.Web.ServicesAPI.Messages.SimpleUserMessage;
global using UserMessage = Fennorix.Web.ServicesAPI.Messages.UserMessage;

// Lets the `using` lines of WebLists, WebOrganization and WebOperations resolve; the namespaces hold no type those files use.
namespace Fennorix.Web.Services.BusinessLogic
{
}

namespace Fennorix.Web.Common
{
}

namespace Fennorix.BusinessLayer.Messages.Node
{
}

namespace Qframework.Common.Diagnostics
{
}
