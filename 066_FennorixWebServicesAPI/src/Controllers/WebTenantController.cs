/*
 * Exposes tenant and license administration over Web API for authenticated callers. Each action
 * passes its argument straight to a TenantActions object built from the session manager. Only
 * CreateTenant returns a value, the new tenant's Guid.
 */
using System;
using System.Web;
using System.Web.Http;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.BusinessLayer.Models.Flows;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.BusinessLayer.Models.Tasks;
using Fennorix.Mvc.Controllers;
using Fennorix.Web.Mvc.SessionManagement;
using Fennorix.Web.Services.Mvc;
using Fennorix.Web.Services.Mvc.Utils;
using Fennorix.Web.Utils;

namespace Fennorix.Web.ServicesAPI.Controllers
{
    public class WebTenantController : FennorixApiController
    {
        /// <summary>
        /// This property is rebuilt on every access, so each action gets a new TenantActions.
        /// </summary>
        protected TenantActions TenantActions => new TenantActions(SessionManager);
        

        [HttpPost]
        public void AddLicenseToTenant([FromBody]LicenseWithTenantRequestModel licenseRequest)
        {
            TenantActions.AddLicenseToTenant(licenseRequest);
        }

        [HttpPut]
        public void DisableLicense([FromBody]DisableLicenseModel disableLicenseModel)
        {
            TenantActions.DisableLicense(disableLicenseModel);
        }

        [HttpPost]
        public Guid CreateTenant(CreateTenantRequest tenantRequest)
        {
            return TenantActions.CreateTenant(tenantRequest);
        }

        /// <summary>
        /// The id is a simple type, so Web API binds it from the URI even without FromUri;
        /// DisableTenant states this explicitly.
        /// </summary>
        [HttpDelete]
        public void DeleteTenant(Guid id)
        {
            TenantActions.DeleteTenant(id);
        }

        [HttpPut]
        public void DisableTenant([FromUri]Guid id)
        {
            TenantActions.DisableTenant(id);
        }
    }

}
