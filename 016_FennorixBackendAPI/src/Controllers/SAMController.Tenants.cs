using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Multitenancy;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Common;
using Qframework.BackEnd.Messages;
using System;
using System.Collections.Generic;
using System.Web.Http;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The system administrator's tenants (the SAM site's Settings page): listed, read and created
    /// through 018's TenantAction; a new tenant gets its organization, administrator and role.
    /// </summary>
    public partial class SAMController
    {
        /// <summary>
        /// Reads need View, creation needs Add, and every other change needs Modification.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.View)]
        public List<TenantModel> GetTenants()
        {
            return new TenantAction().GetTenants();
        }

        [HttpGet]
        [Session(ToolOperation.View)]
        public TenantModel GetTenant(Guid tenantId)
        {
            return new TenantAction().GetTenant(tenantId);
        }

        /// <summary>
        /// Returns the new tenant's id, which the caller needs to address it afterwards.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.Add)]
        public Guid AddTenant(CreateTenantRequest tenantRequest)
        {
            return new TenantAction().AddTenant(tenantRequest);
        }

        [HttpPost]
        [Session(ToolOperation.Modification)]
        public void UpdateTenant(TenantModel tenantModel)
        {
            new TenantAction().UpdateTenant(tenantModel);
        }

        /// <summary>
        /// Enabling and disabling share SetIsActiveTenant and differ only in the flag. The posted
        /// item is the tenant id.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.Modification)]
        public void EnableTenant(GenericItemRequest<Guid> request)
        {
            new TenantAction().SetIsActiveTenant(request.Item, true);
        }

        [HttpPost]
        [Session(ToolOperation.Modification)]
        public void DisableTenant(GenericItemRequest<Guid> request)
        {
            new TenantAction().SetIsActiveTenant(request.Item, false);
        }

        /// <summary>
        /// Deletion is a separate call from SetIsActiveTenant, not a disable with another flag.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.Modification)]
        public void DeleteTenant(GenericItemRequest<Guid> request)
        {
            new TenantAction().DeleteTenant(request.Item);
        }
    }
}
