// Lets the `using` lines of WebLists resolve; the namespace holds no type that file uses.
namespace Fennorix.Web.Services.BusinessLogic
{
}
