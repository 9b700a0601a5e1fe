/*
 * Fetches statistics through the session manager's connector, sending a flow id, a package id or a
 * package and user pair under named operations. The tracking and managed-load reads use Get, while
 * the per-user load is sent with Put.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Statistics;
using Fennorix.Web.Mvc;
using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Services.Mvc
{
    public class StatsActions : FennorixActions
    {
        public StatsActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }
        public StageTrackingResponse GetFlowTracking(Guid flowId)
        {
            return SessionManager.Connector.Get<StageTrackingResponse>(
                "GetFlowTracking",
                new { flowId });
        }
        
        /// <summary>
        /// Only the package id is sent; the reply is a list of per-user task loads.
        /// </summary>
        public List<UserTaskLoadResponse> GetMyManagedTaskLoad(Guid packageId)
        {
			return SessionManager.Connector.Get<List<UserTaskLoadResponse>>(
                "GetMyManagedTaskLoad",
	                new { packageId });
        }
        
        public UserTaskLoadResponse GetUserTaskLoadByStatus(Guid packageId, Guid userId)
        {
			// The request object pairs the package and user ids, and the single result comes back
			// from the Put call.
			return SessionManager.Connector.Put<UserTaskLoadResponse>(
                "GetUserTaskLoadByStatus",
                new UserStatsRequest(packageId, userId) );
        }
    }
}
