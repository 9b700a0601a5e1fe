/*
 * Declares storage access for FlowStepActionTo objects, extending IDataAdapter with a per-user
 * lookup and a delivered-date update.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Lists;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common.DataLayer;
using System.Collections.Generic;

namespace Fennorix.DataLayer.Flows.FlowStepActionToDataAdapters
{
    public interface IFlowStepActionToDataAdapter : IDataAdapter<FlowStepActionTo>
    {
        List<FlowStepActionTo> GetAllStepActionsToForUser(User user, DataAccessContext context);
        /// <summary>
        /// The isPushNotification flag tells the implementation which delivery channel the date
        /// belongs to, matching the same member on the stage and step adapters.
        /// </summary>
        void UpdateDeliveredDate(FlowStepActionTo actionTo, bool isPushNotification, DataAccessContext context);
    }
}
