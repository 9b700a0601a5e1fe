using Fennorix.Backend.API.Filters;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.BusinessLayer.Multitenancy;
using Fennorix.Common;
using Fennorix.DataLayer;
using Qframework.BackEnd.Messages;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The system administrator's tenants (the SAM site's Settings page): listed, read and created
    /// through the tenant data adapter; a new tenant gets its organization, administrator and role.
    /// </summary>
    public partial class SAMController
    {
        [HttpGet]
        [Session(ToolOperation.View)]
        public List<TenantModel> GetTenants()
        {
            using (var context = new DataAccessContext())
            {
                return DataAdapterFactory.Instance.GetTenantDataAdapter().GetTenants(context).Select(ToModel).ToList();
            }
        }

        [HttpGet]
        [Session(ToolOperation.View)]
        public TenantModel GetTenant(Guid tenantId)
        {
            using (var context = new DataAccessContext())
            {
                var tenant = DataAdapterFactory.Instance.GetTenantDataAdapter().GetTenantById(tenantId, context);
                if (tenant == null)
                    throw new FunctionalException("No tenant " + tenantId + ".");
                return ToModel(tenant);
            }
        }

        /// <summary>
        /// A name or URL domain another tenant holds is refused.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.Add)]
        public Guid AddTenant(CreateTenantRequest tenantRequest)
        {
            var adapter = DataAdapterFactory.Instance.GetTenantDataAdapter();
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                if (adapter.GetTenantWithSameUniqueValues(tenantRequest.Tenant.Name, tenantRequest.Tenant.UrlDomain, Guid.Empty, context) != null)
                    throw new FunctionalException("A tenant named " + tenantRequest.Tenant.Name + " or of its URL domain exists.");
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
        [HttpPost]
        [Session(ToolOperation.Modification)]
        public void UpdateTenant(TenantModel tenantModel)
        {
            var adapter = DataAdapterFactory.Instance.GetTenantDataAdapter();
            using (var context = new DataAccessContext())
            {
                var tenant = adapter.GetTenantById(tenantModel.Id, context);
                if (tenant == null)
                    throw new FunctionalException("No tenant " + tenantModel.Id + ".");
                tenant.Name = tenantModel.Name;
                tenant.UrlDomain = tenantModel.UrlDomain;
                tenant.IsActive = tenantModel.IsActive;
                adapter.UpdateTenant(tenant, context);
            }
        }

        [HttpPost]
        [Session(ToolOperation.Modification)]
        public void EnableTenant(GenericItemRequest<Guid> request)
        {
            SetIsActiveTenant(request.Item, true);
        }

        [HttpPost]
        [Session(ToolOperation.Modification)]
        public void DisableTenant(GenericItemRequest<Guid> request)
        {
            SetIsActiveTenant(request.Item, false);
        }

        [HttpPost]
        [Session(ToolOperation.Modification)]
        public void DeleteTenant(GenericItemRequest<Guid> request)
        {
            using (var context = new DataAccessContext())
            {
                DataAdapterFactory.Instance.GetTenantDataAdapter().DeleteTenant(request.Item, context);
            }
        }

        private static void SetIsActiveTenant(Guid tenantId, bool isActive)
        {
            using (var context = new DataAccessContext())
            {
                DataAdapterFactory.Instance.GetTenantDataAdapter().SetIsActiveTenant(tenantId, isActive, context);
            }
        }

        private static TenantModel ToModel(Tenant tenant)
        {
            return new TenantModel { Id = tenant.Id, Name = tenant.Name, UrlDomain = tenant.UrlDomain, IsActive = tenant.IsActive };
        }
    }
}
