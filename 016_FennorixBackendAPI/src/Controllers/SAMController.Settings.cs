using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Indicators;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Models.License;
using Fennorix.Common;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.BusinessLayer.Messages.Security;
using System.Collections.Generic;
using System.Web.Http;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The system admin site's Settings page: the roles that hold the tool's operations, read and saved;
    /// its statistics: the enabled users of each day (the points, tasks and flows histories are not kept).
    /// </summary>
    public partial class SAMController
    {
        [HttpGet]
        [Session(ToolOperation.View)]
        public SecurityRoleMessage GetToolSecurityRoles(SecurityToolOperationRequest request)
        {
            return new SecurityRoleAction(this.ActionId).GetToolSecurityRoles(request);
        }

        [HttpPost]
        [Session(ToolOperation.Modification)]
        public void UpdateToolSecurityRoles(SecurityToolOperationRequest request)
        {
            new SecurityRoleAction(this.ActionId).UpdateToolSecurityRoles(request);
        }

        [HttpGet]
        [Session(ToolOperation.Monitoring)]
        public List<LicenseUsageHistorySumUpModel> GetLicenseUsageHistorySumUp()
        {
            return new IndicatorAction(this.ActionId).GetEnabledUsersHistoryIndicator();
        }
    }
}
