/*
 * Adds two reads to the base security actions. The list of security providers is fetched by Get
 * with no parameters, and the security members matching a SecurityMembersListRequest are fetched
 * with a Put body. Both return the list the connector yields.
 */
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.Mvc.Actions;
using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Services.Mvc
{
    public class SecurityActions : Fennorix.Mvc.Actions.SecurityActions
    {
        public SecurityActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }

        public List<SecurityProviderModel> GetSecurityProviders()
        {
            return SessionManager.Connector.Get<List<SecurityProviderModel>>("GetSecurityProviders", null);
        }

        public List<SecurityMemberModel> GetSecurityMembers(SecurityMembersListRequest req)
        {
            return SessionManager.Connector.Put<List<SecurityMemberModel>>("GetSecurityMembers", req);
        }
    }
}
