using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Mvc.Actions;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.SAM.Mvc.Actions
{
    /// <summary>
    /// Calls the Backend API's system administration operations by name through the session manager's connector.
    /// </summary>
    public class MultitenancyActions : WebActions
    {
        public MultitenancyActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }

        public Task<List<TenantModel>> GetTenants() => SessionManager.Connector.GetAsync<List<TenantModel>>("GetTenants");

        public Task<TenantModel> GetTenant(Guid tenantId) => SessionManager.Connector.GetAsync<TenantModel>("GetTenant", new { tenantId });

        /// <summary>
        /// The reply is read as a Guid.
        /// </summary>
        public Task<Guid> AddTenant(CreateTenantRequest tenantRequest) => SessionManager.Connector.PostAsync<Guid>("AddTenant", tenantRequest);

        public Task UpdateTenant(TenantModel tenant) => SessionManager.Connector.PostAsync("UpdateTenant", tenant);

        /// <summary>
        /// Enable, disable and delete wrap the tenant id as Item in the posted body, while
        /// GetTenant passes it as tenantId.
        /// </summary>
        public Task EnableTenant(Guid tenantId) => SessionManager.Connector.PostAsync("EnableTenant", new { Item = tenantId });

        public Task DisableTenant(Guid tenantId) => SessionManager.Connector.PostAsync("DisableTenant", new { Item = tenantId });

        public Task DeleteTenant(Guid tenantId) => SessionManager.Connector.PostAsync("DeleteTenant", new { Item = tenantId });
    }
}
