using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Models.Security;

namespace Fennorix.Web.Services
{
    /// <summary>
    /// The security providers, roles and members of the Backend API, called as the caller's session.
    /// </summary>
    public static class SecurityInfo
    {
        public static List<SecurityProviderModel> GetSecurityProviders()
        {
            // These calls go through OrganizationInfo's GARVAVIK connector, so they run as the
            // same session.
            return OrganizationInfo.Garvavik.Get<List<SecurityProviderModel>>("GetSecurityProviders", null);
        }

        public static Fennorix.BusinessLayer.Messages.Security.SecurityRoleMessage GetRoles(bool includeDisabled)
        {
            // Answers a single SecurityRoleMessage rather than a list. includeDisabled asks for
            // disabled roles as well.
            return OrganizationInfo.Garvavik.Put<Fennorix.BusinessLayer.Messages.Security.SecurityRoleMessage>("GetSecurityRoles", new SecurityRoleListRequest { IncludeDisabled = includeDisabled });
        }

        public static List<SecurityMemberModel> GetSecurityMembers(SecurityMembersListRequest request)
        {
            return OrganizationInfo.Garvavik.Put<List<SecurityMemberModel>>("GetSecurityMembers", request);
        }
    }
}
