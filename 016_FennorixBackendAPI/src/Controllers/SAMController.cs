using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Configuration;
using Fennorix.BackEnd.BusinessActions.Indicators;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.Common;
using Qframework.BackEnd.Messages;
using Qframework.Common.Exceptions;
using System.Collections.Generic;
using System.Web.Http;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The system administrator's operations (the SAM site's connector). Every action is gated by
    /// Session with the operation the site's page asks for, and builds a fresh business action bound to
    /// ActionId. No licence store is in the build (see LicenseValidatorHandler): no licence is listed,
    /// and an uploaded licence cannot be verified, so it is refused.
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
            return new LicenseListModel();
        }

        /// <summary>
        /// A licence is a signed file; with no licence store and no licence key in the build none can be
        /// verified, so every licence, a made-up one included, is refused.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.Add)]
        public System.Guid AddLicense(LicenseWithTenantRequestModel license)
        {
            throw new FunctionalException("The licence cannot be verified: no licence store is in this installation.");
        }

        [HttpGet]
        [Session(ToolOperation.View)]
        public LicenseModel GetLicense(System.Guid licenseId)
        {
            throw new FunctionalException("No licence " + licenseId + ".");
        }

        [HttpGet]
        [Session(ToolOperation.Monitoring)]
        public LicenseLogEntriesModel GetAllLicensesLog()
        {
            return new LicenseLogEntriesModel { IsValidLogEntriesCount = true };
        }

        [HttpGet]
        [Session(ToolOperation.View)]
        public System.DateTime? GetLicenseMonthlyStartDate()
        {
            return null;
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
