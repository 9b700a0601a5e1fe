// Namespaces that using directives of IUserDataAdapter and SecurityRoleDataAdapter.UserEnumeration name and that
// hold no type; the declarations only let those directives resolve.
namespace Fennorix.BusinessLayer.Organization.OfficeDays { }
namespace Fennorix.BusinessLayer.Security.WebConfig { }
