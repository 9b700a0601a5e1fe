using System;
using System.Linq;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Flows
{
    /// <summary>
    /// Base of the flow actions: the user and tenant of the operation come from its pipeline
    /// variables, else from the session the operation carries, else (an operation without a
    /// session, such as a guest's) the tenant is the default one.
    /// </summary>
    public abstract class FlowActionBase : BaseActionWithSession
    {
        protected FlowActionBase()
        {
        }

        protected FlowActionBase(Guid actionId) : base(actionId)
        {
        }

        protected void ResolveSession(DataAccessContext context)
        {
            if (UserId == Guid.Empty && SessionId != Guid.Empty)
            {
                var session = new SessionInfo { Id = SessionId };
                DataAdapterFactory.Instance.GetSessionDataAdapter(Guid.Empty).Fill(session, context);
                UserId = session.UserId;
                TenantId = session.TenantId;
            }
            if (TenantId == Guid.Empty)
                TenantId = DataAdapterFactory.Instance.GetTenantDataAdapter().GetTenants(context).Single(t => t.IsDefault).Id;
        }
    }
}
