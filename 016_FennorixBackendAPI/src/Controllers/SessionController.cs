using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Fennorix.BackEnd.BusinessActions.Configuration;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.Backend.API.Filters;
using Fennorix.Backend.API.Handlers;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.BusinessLayer.Models.Security;
using Qframework.BackEnd.Messages;
using Qframework.BackEnd.Messages.Security;
using Qframework.Common;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The session operations of the sites' session manager, over SessionAction, and the anonymous
    /// operations their logon pages call before a session: a public system parameter, the tenant's
    /// enabled security providers and the active tenants.
    /// </summary>
    public class SessionController : BaseController
    {
        /// <summary>
        /// There is no Session attribute here, since this call is how a session is first obtained.
        /// </summary>
        [HttpPost]
        public SessionResponse GetNewSession(SessionRequest req)
        {
            return new SessionAction(ActionId).GetNewSession(req);
        }

        /// <summary>
        /// A bare Session attribute checks for a session but asks for no tool operation.
        /// </summary>
        [HttpGet]
        [Session]
        public SessionResponse GetSessionInfo(Guid sessionId)
        {
            return new SessionAction(ActionId).GetSessionInfo(sessionId);
        }

        [HttpPost]
        [Session]
        public void CloseSession(CloseSessionRequest req)
        {
            new SessionAction(ActionId).CloseSession(req);
        }

        [HttpGet]
        [Session(GuestUserPolicy.Deny)]
        public string GetPublicSystemParameter(string parameterName, Guid? tenantId = null)
        {
            // A missing tenantId is passed as Guid.Empty.
            return new ConfigurationAction(ActionId).GetPublicSystemParameter(parameterName, tenantId ?? Guid.Empty);
        }

        [HttpGet]
        [Session(GuestUserPolicy.Deny)]
        public List<SimpleSecurityProviderModel> GetEnabledSimpleSecurityProviders(Guid? tenantId = null)
        {
            // The tenant is written into the request's pipeline variables before the action runs,
            // because GetSecurityProvidersModel takes no tenant argument. A missing tenantId
            // becomes Guid.Empty.
            PipelineVariablesHelper.GetVariables(Request)["TenantId"] = (tenantId ?? Guid.Empty).ToString();
            // Only enabled providers are returned, each reduced to its name, NetBIOS name, FQDN
            // and default flag.
            return new SecurityProviderAction(ActionId).GetSecurityProvidersModel().Where(provider => provider.IsEnabled)
                .Select(provider => new SimpleSecurityProviderModel { Name = provider.Name, NetBiosName = provider.NetBiosName, Fqdn = provider.Fqdn, IsDefault = provider.IsDefault }).ToList();
        }

        [HttpGet]
        [Session(GuestUserPolicy.Deny)]
        public List<SimpleTenantModel> GetActiveTenants()
        {
            // Each tenant is reduced to its id, name and URL domain.
            return new ConfigurationAction(ActionId).GetActiveTenants().Select(tenant => new SimpleTenantModel { Id = tenant.Id, Name = tenant.Name, UrlDomain = tenant.UrlDomain }).ToList();
        }
    }
}
