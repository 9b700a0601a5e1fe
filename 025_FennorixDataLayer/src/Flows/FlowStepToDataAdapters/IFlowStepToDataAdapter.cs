/*
 * Declares storage access for FlowStepTo objects: task-load counts per user, progress and status
 * updates, per-user listings, check-out and check-in, existence tests, delivered-date updates and
 * recipient lookups. Each member takes a DataAccessContext, so the caller chooses the connection
 * or transaction each call runs in.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Qframework.Common.DataLayer;
using System;
using System.Collections.Generic;

namespace Fennorix.DataLayer.Flows.FlowStepToDataAdapters
{
    /// <summary>
    /// A DataAdapter for accessing FlowStepTo objects.
    /// </summary>
    public interface IFlowStepToDataAdapter : IDataAdapter<FlowStepTo>
    {
        #region ' Interface '
        /// <summary>
        /// Results are keyed by Guid, presumably one entry per user, with an int count; a null
        /// templateId is allowed by the signature.
        /// </summary>
        Dictionary<Guid, int> GetUsersTaskLoad(List<User> users, Guid? templateId, DataAccessContext context);
        /// <summary>
        /// Takes raw ids instead of User objects, so callers that hold only ids need not load users
        /// first.
        /// </summary>
        Dictionary<Guid, int> GetUsersTaskLoad(Guid[] userIds, Guid? templateId, DataAccessContext context);
        void UpdateProgressAndStatus(FlowStepTo flowStepTo, DataAccessContext context);

        /// <summary>
        /// Both bounds are nullable, so a caller can leave either end of the date range open.
        /// </summary>
        List<FlowStepTo> GetUserStepsTo(User user, DateTime? from, DateTime? to, DataAccessContext context);
        List<FlowStepTo> GetAllStepsToForUser(User user, DataAccessContext context);
        /// <summary>
        /// Check-out takes the User who takes the entry, while check-in takes no user, so the pair
        /// must be called on the same FlowStepTo.
        /// </summary>
        void CheckOutFlowStepTo(FlowStepTo flowStepTo, User user, DataAccessContext context);
        void CheckInFlowStepTo(FlowStepTo flowStepTo, DataAccessContext context);
        bool Exists(FlowStepTo flowStepTo, DataAccessContext context);
        void UpdateDeliveredDate(FlowStepTo flowStepTo, bool isPushNotification, DataAccessContext context);
        List<SecurityMember> GetCurrentTaskAddressees(Guid flowId, DataAccessContext context);
        /// <summary>
        /// Returns a Guid, not an object, for the task matching the step and user.
        /// </summary>
        Guid GetTaskIdByRecipient(FlowStep step, User user, DataAccessContext context);
        #endregion
    }
}
