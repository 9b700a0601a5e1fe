// Lets the `using Qframework.Web.Mvc.BackendConnection;` of OrganizationActions resolve; the
// namespace holds no type that file uses.
namespace Qframework.Web.Mvc.BackendConnection
{
}
