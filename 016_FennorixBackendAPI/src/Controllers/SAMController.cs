using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Configuration;
using Fennorix.BackEnd.BusinessActions.Indicators;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.Common;
using Qframework.BackEnd.Messages;
using System.Collections.Generic;
using System.Web.Http;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The system administrator's operations (the SAM site's connector). Every action is gated by
    /// Session with the operation the site's page asks for, and builds a fresh business action bound to
    /// ActionId. The licences are the tenant's licence store's (LicenseActions).
    /// </summary>
    public partial class SAMController : BaseController
    {
        [HttpGet]
        [Session(ToolOperation.View)]
        public List<SystemParameterModel> GetSystemParameters()
        {
            return new SystemParameterAction(this.ActionId).GetSystemParameters();
        }

        [HttpGet]
        [Session(ToolOperation.View)]
        public SystemParameterModel GetSystemParameter(string name)
        {
            return new SystemParameterAction(this.ActionId).GetSystemParameter(name);
        }

        [HttpPost]
        [Session(ToolOperation.Modification)]
        public void UpdateSystemParameter(UpdateSystemParameterRequestModel requestModel)
        {
            new SystemParameterAction(this.ActionId).UpdateSystemParameter(requestModel);
        }

        [HttpGet]
        [Session(ToolOperation.Monitoring)]
        public SystemParameterLogEntriesModel GetSystemParameterLog(string name)
        {
            return new SystemParameterAction(this.ActionId).GetSystemParameterLog(name);
        }

        [HttpGet]
        [Session(ToolOperation.Monitoring)]
        public SystemParameterLogEntriesModel GetAllSystemParametersLog()
        {
            return new SystemParameterAction(this.ActionId).GetSystemParameterLog(null);
        }

        /// <summary>
        /// A file parameter's value at the log date: the Base64 content the site stored.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Monitoring)]
        public object GetSystemParameterLogImage(string name, System.DateTime logDate)
        {
            return new { Base64 = new SystemParameterAction(this.ActionId).GetSystemParameterLogValue(name, logDate), ExtensionFile = string.Empty };
        }

        [HttpGet]
        [Session(ToolOperation.View)]
        public LicenseListModel GetLicenses()
        {
            return new LicenseActions(this.ActionId).GetLicenses();
        }

        /// <summary>
        /// A licence is a signed file, stored once the back end has verified it; one that fails, a
        /// made-up one included, is refused.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.Add)]
        public System.Guid AddLicense(LicenseWithTenantRequestModel license)
        {
            return new LicenseActions(this.ActionId).AddLicense(license?.License);
        }

        [HttpGet]
        [Session(ToolOperation.View)]
        public LicenseModel GetLicense(System.Guid licenseId)
        {
            return new LicenseActions(this.ActionId).GetLicense(licenseId);
        }

        [HttpGet]
        [Session(ToolOperation.Monitoring)]
        public LicenseLogEntriesModel GetAllLicensesLog()
        {
            return new LicenseActions(this.ActionId).GetAllLicensesLog();
        }

        [HttpGet]
        [Session(ToolOperation.View)]
        public System.DateTime? GetLicenseMonthlyStartDate()
        {
            return new LicenseActions(this.ActionId).GetLicenseMonthlyStartDate();
        }

        [HttpGet]
        [Session(ToolOperation.View)]
        public int GetEnabledUserCount()
        {
            return new LicenseActions(this.ActionId).GetEnabledUserCount(new VoidRequest());
        }

        [HttpGet]
        [Session(ToolOperation.View)]
        public int GetEnabledLicenseCount()
        {
            return new LicenseActions(this.ActionId).GetAvailableLicenses(System.Guid.Empty);
        }

        [HttpGet]
        [Session(ToolOperation.View)]
        public Fennorix.BusinessLayer.Models.Indicators.LicenseUsageIndicatorModel GetLicenseUsageIndicators()
        {
            return new IndicatorAction(this.ActionId).GetUsersLicenseUsageIndicators(System.Guid.Empty);
        }
    }
}
