/*
 * Declares data access for Tenant records. It lists all or only active tenants, reads a whole
 * tenant or its name, URL domain or language by id, and checks name and URL domain for clashes. It
 * also creates, updates, activates and deletes tenants, and creates new-tenant data from a
 * NewTenantInfo.
 */
using Fennorix.BusinessLayer.Multitenancy;
using Fennorix.BusinessLayer.Security;
using Fennorix.Common;
using Qframework.Common.DataLayer;
using System;
using System.Collections.Generic;

namespace Fennorix.DataLayer.Security.TenantDataAdapter
{
    public interface ITenantDataAdapter:IDataAdapter<Tenant>
    {
        [ConnectionHandling(ConnectionState.Close)]
        List<Tenant> GetTenants(DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        Tenant GetTenantById(Guid tenantId, DataAccessContext context);

        /// <summary>
        /// Returns single fields by id, here and in the next two members, so callers need not load
        /// the whole Tenant.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        string GetTenantNameById(Guid tenantId, DataAccessContext context); 
        
        [ConnectionHandling(ConnectionState.Close)]
        string GetTenantUrlDomainById(Guid tenantId, DataAccessContext context); 
        
        [ConnectionHandling(ConnectionState.Close)]
        SupportedTenantLanguages GetTenantLanguageById(Guid tenantId, DataAccessContext context);

        /// <summary>
        /// Takes the tenantId along with name and urlDomain, so a tenant's own values can be told
        /// apart from another tenant's.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        Tenant GetTenantWithSameUniqueValues(string name, string urlDomain, Guid tenantId, DataAccessContext context);

        /// <summary>
        /// Returns the new tenant's Guid, while UpdateTenant below returns nothing.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        Guid CreateTenant(Tenant tenant, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        void UpdateTenant(Tenant tenant, DataAccessContext context);

        /// <summary>
        /// Takes a NewTenantInfo rather than a Tenant and is separate from CreateTenant above.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        void CreateNewTenantData(NewTenantInfo tenantInfo, DataAccessContext context);

        /// <summary>
        /// One member both activates and deactivates, chosen by isActive.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        void SetIsActiveTenant(Guid tenantId, bool isActive, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<Tenant> GetActiveTenants(DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        void DeleteTenant(Guid tenantId, DataAccessContext context);

        /// <summary>
        /// Folds existence and activity into one bool, so false does not tell which of the two
        /// failed.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        bool DoesTenantExistAndIsActive(Guid tenantId, DataAccessContext context);
    }
}
