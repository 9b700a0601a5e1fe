using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.BusinessLayer.Multitenancy;
using Fennorix.DataLayer;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Multitenancy
{
    /// <summary>
    /// The system administrator's tenants: listed, read, added with their organization and
    /// administrator, updated, enabled, disabled and deleted. Tenants are the installation's, not
    /// a session's tenant's.
    /// </summary>
    public class TenantAction
    {
        public List<TenantModel> GetTenants()
        {
            using (var context = new DataAccessContext())
            {
                return DataAdapterFactory.Instance.GetTenantDataAdapter().GetTenants(context).Select(ToModel).ToList();
            }
        }

        public TenantModel GetTenant(Guid tenantId)
        {
            using (var context = new DataAccessContext())
            {
                var tenant = DataAdapterFactory.Instance.GetTenantDataAdapter().GetTenantById(tenantId, context);
                // A missing tenant is a functional error, not a null result.
                if (tenant == null)
                    throw new FunctionalException("No tenant " + tenantId + ".");
                return ToModel(tenant);
            }
        }

        public Guid AddTenant(CreateTenantRequest tenantRequest)
        {
            var adapter = DataAdapterFactory.Instance.GetTenantDataAdapter();
            using (var context = new DataAccessContext())
            {
                // The uniqueness check, the tenant row and its initial data share one transaction,
                // committed only after both writes.
                context.BeginTransaction();
                // The name and the URL domain must each be unused by every tenant.
                if (adapter.GetTenantWithSameUniqueValues(tenantRequest.Tenant.Name, tenantRequest.Tenant.UrlDomain, Guid.Empty, context) != null)
                    throw new FunctionalException("A tenant named " + tenantRequest.Tenant.Name + " or of its URL domain exists.");
                // A new tenant always starts active. The request's language is stored as text.
                var tenantId = adapter.CreateTenant(new Tenant
                {
                    Name = tenantRequest.Tenant.Name, UrlDomain = tenantRequest.Tenant.UrlDomain, Language = tenantRequest.Language.ToString(), IsActive = true
                }, context);
                adapter.CreateNewTenantData(new NewTenantInfo
                {
                    TenantId = tenantId, OrganizationName = tenantRequest.OrganizationName ?? tenantRequest.Tenant.Name,
                    AdminUserName = tenantRequest.AdminUserName, AdminLoginName = tenantRequest.AdminLoginName, AdminEmail = tenantRequest.AdminEmail
                }, context);
                context.Commit();
                return tenantId;
            }
        }

        /// <summary>
        /// The name, URL domain and state the site gives; the language stays the tenant's.
        /// </summary>
        public void UpdateTenant(TenantModel tenantModel)
        {
            var adapter = DataAdapterFactory.Instance.GetTenantDataAdapter();
            using (var context = new DataAccessContext())
            {
                var tenant = adapter.GetTenantById(tenantModel.Id, context);
                if (tenant == null)
                    throw new FunctionalException("No tenant " + tenantModel.Id + ".");
                // The language is not copied; the model carries none.
                tenant.Name = tenantModel.Name;
                tenant.UrlDomain = tenantModel.UrlDomain;
                tenant.IsActive = tenantModel.IsActive;
                adapter.UpdateTenant(tenant, context);
            }
        }

        public void SetIsActiveTenant(Guid tenantId, bool isActive)
        {
            using (var context = new DataAccessContext())
            {
                DataAdapterFactory.Instance.GetTenantDataAdapter().SetIsActiveTenant(tenantId, isActive, context);
            }
        }

        public void DeleteTenant(Guid tenantId)
        {
            using (var context = new DataAccessContext())
            {
                DataAdapterFactory.Instance.GetTenantDataAdapter().DeleteTenant(tenantId, context);
            }
        }

        private static TenantModel ToModel(Tenant tenant)
        {
            return new TenantModel { Id = tenant.Id, Name = tenant.Name, UrlDomain = tenant.UrlDomain, IsActive = tenant.IsActive };
        }
    }
}
