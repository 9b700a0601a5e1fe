using System;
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
    }
}
