using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Messages.Indicators;
using Fennorix.BusinessLayer.Models.Indicators;
using Fennorix.BusinessLayer.Models.License;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.BusinessLayer.Organization;
using Fennorix.DataLayer;
using Newtonsoft.Json.Linq;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Indicators
{
    /// <summary>
    /// The figures of the organization administrator's home page: licence usage, recent sessions
    /// and the enabled users of each day.
    /// </summary>
    public class IndicatorAction : BaseActionWithSession
    {
        public IndicatorAction(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        /// <summary>
        /// Enabled users are counted by a call given no product; available licences are for the
        /// given product.
        /// </summary>
        public LicenseUsageIndicatorModel GetUsersLicenseUsageIndicators(Guid productId)
        {
            var licenses = new LicenseActions(ActionGuid);
            var model = new LicenseUsageIndicatorModel();
            model.Figures[LicenseUsageFigures.EnabledUsers] = new JValue(licenses.GetEnabledUserCount(null));
            model.Figures[LicenseUsageFigures.AvailableLicenses] = new JValue(licenses.GetAvailableLicenses(productId));
            return model;
        }

        /// <summary>
        /// The tenant's last successful log-ons, newest first, with their users' names.
        /// </summary>
        public List<ToolLogEntryModel> GetRecentSessionsIndicator(int sessionsCount)
        {
            // Each entry looks its user up separately. A user not found as a member gets a null
            // name.
            using (var context = new DataAccessContext())
            {
                var nodes = DataAdapterFactory.Instance.GetOrganizationNodeDataAdapter(TenantId);
                return DataAdapterFactory.Instance.GetSessionDataAdapter(TenantId).GetRecentSessions(sessionsCount, context).Select(entry => new ToolLogEntryModel
                {
                    UserId = entry.UserId,
                    UserName = nodes.GetMember(entry.UserId, context)?.Name,
                    ToolName = entry.ToolName,
                    EventType = entry.EventType.ToString(),
                    Timestamp = entry.Timestamp
                }).ToList();
            }
        }

        /// <summary>
        /// The enabled users of each day of the last twelve months; today's count is taken first.
        /// </summary>
        public List<LicenseUsageHistorySumUpModel> GetEnabledUsersHistoryIndicator()
        {
            using (var context = new DataAccessContext())
            {
                var history = DataAdapterFactory.Instance.GetLicenseUsageHistorySumUpDataAdapter(TenantId);
                // Today's count is written to the history before it is read, so the last day
                // returned is current. Twelve is the span of the history passed to the adapter.
                history.UpdateSumUp(DataAdapterFactory.Instance.GetUserDataAdapter(TenantId).GetEnabledUserCount(context), context);
                return history.GetLicenseUsageSumUp(12, context).Select(day => new LicenseUsageHistorySumUpModel { Date = day.Date, EnabledUsers = day.EnabledUsers }).ToList();
            }
        }
    }
}
