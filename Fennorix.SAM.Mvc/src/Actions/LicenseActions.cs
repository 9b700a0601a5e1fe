using System;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.Mvc.Actions;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.SAM.Mvc.Actions
{
    /// <summary>
    /// Calls the Backend API's licence operations by name through the session manager's connector. A
    /// licence file goes to the back end as it is: the back end checks it.
    /// </summary>
    public class LicenseActions : WebActions
    {
        public LicenseActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }

        public Task<LicenseListModel> GetLicenses() => SessionManager.Connector.GetAsync<LicenseListModel>("GetLicenses");

        public Task<Guid> AddLicense(string licenseJson) => SessionManager.Connector.PostAsync<Guid>("AddLicense", new { License = licenseJson });

        public Task<LicenseModel> GetLicense(Guid licenseId) => SessionManager.Connector.GetAsync<LicenseModel>("GetLicense", new { licenseId });

        public Task<LicenseLogEntriesModel> GetAllLicensesLog() => SessionManager.Connector.GetAsync<LicenseLogEntriesModel>("GetAllLicensesLog");

        public Task<DateTime?> GetLicenseMonthlyStartDate() => SessionManager.Connector.GetAsync<DateTime?>("GetLicenseMonthlyStartDate");
    }
}
