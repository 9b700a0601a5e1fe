using System;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Multitenancy;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.Common;
using Fennorix.DataLayer;
using Qframework.Common.DataLayer;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The tenant and licence operations of the public services (066's WebTenant), as the system
    /// administrator's controller runs them and with the tool operations it asks for, so that only a
    /// session that holds them administers tenants and licences. A licence is stored only once verified.
    /// </summary>
    public partial class WebSiteController
    {
        [HttpPost]
        [Session(ToolOperation.Add)]
        public Guid AddLicenseToTenant(LicenseWithTenantRequestModel license)
        {
            return new LicenseActions(ActionId).AddLicense(license?.License);
        }

        [HttpPut]
        [Session(ToolOperation.Modification)]
        public void DisableLicense(DisableLicenseModel license)
        {
            using (var context = new DataAccessContext())
            {
                DataAdapterFactory.Instance.GetLicenseDataAdapter(license.TenantId).DisableLicense(license.LicenseId, context);
            }
        }

        [HttpPost]
        [Session(ToolOperation.Add)]
        public Guid CreateTenant(CreateTenantRequest tenantRequest)
        {
            return new TenantAction().AddTenant(tenantRequest);
        }

        [HttpDelete]
        [Session(ToolOperation.Modification)]
        public void DeleteTenant(Guid tenantId)
        {
            new TenantAction().DeleteTenant(tenantId);
        }

        [HttpPut]
        [Session(ToolOperation.Modification)]
        public void DisableTenant(TenantModel tenant)
        {
            new TenantAction().SetIsActiveTenant(tenant.Id, false);
        }
    }
}
