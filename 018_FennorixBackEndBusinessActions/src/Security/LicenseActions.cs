using System;
using System.Collections.Generic;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Security
{
    /// <summary>
    /// The licence figures of the session's tenant.
    /// </summary>
    public class LicenseActions : BaseActionWithSession
    {
        public LicenseActions(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        /// <summary>
        /// The number of the tenant's enabled users, which the user licences count.
        /// </summary>
        public int GetEnabledUserCount(VoidRequest req)
        {
            using (var context = new DataAccessContext())
            {
                return DataAdapterFactory.Instance.GetUserDataAdapter(TenantId).GetEnabledUserCount(context);
            }
        }

        /// <summary>
        /// The user licences of a product left for users to enable. No licence store is in the build,
        /// so the tenant holds no licence and none is left.
        /// </summary>
        public int GetAvailableLicenses(Guid productId)
        {
            return 0;
        }

        /// <summary>
        /// The tenant's licences of a product that expire within a month, by name; none, as above.
        /// </summary>
        public Dictionary<string, DateTime> GetLicensesAboutToExpireByProductId(Guid productId)
        {
            return new Dictionary<string, DateTime>();
        }
    }
}
