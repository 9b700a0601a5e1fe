/*
 * Forwards tenant administration calls through the session connector: adding and disabling
 * licenses, and creating, disabling and deleting tenants. Only CreateTenant returns a value, the
 * Guid the connector yields.
 */
using System;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.Web.Mvc;
using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Services.Mvc
{
	public class TenantActions : FennorixActions
	{
		public TenantActions(FennorixSessionManager sessionManager)
			: base(sessionManager)
		{
		}

		public void AddLicenseToTenant(LicenseWithTenantRequestModel licenseRequest)
		{
			SessionManager.Connector.Post("AddLicenseToTenant", licenseRequest);
		}

		public Guid CreateTenant(CreateTenantRequest tenantRequest)
		{
			return SessionManager.Connector.Post<Guid>("CreateTenant", tenantRequest);
		}

		public void DeleteTenant(Guid tenantId)
		{
			// The id travels as an anonymous-object parameter on Delete, not in a body.
			SessionManager.Connector.Delete("DeleteTenant", new { tenantId });
		}

		public void DisableLicense(DisableLicenseModel disableLicenseModel)
		{
			SessionManager.Connector.Put("DisableLicense", disableLicenseModel);
		}

		public void DisableTenant(Guid id)
		{
			// The TenantModel sent carries only Id, and every other property keeps its default
			// value.
			SessionManager.Connector.Put("DisableTenant", new TenantModel { Id = id });
		}
	}
}
