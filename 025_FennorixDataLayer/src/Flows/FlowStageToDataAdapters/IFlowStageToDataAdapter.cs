/*
 * Declares storage access for FlowStageTo objects on top of the generic IDataAdapter members,
 * adding its own update, a delivered-date update and a lookup of every entry for one user.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common.DataLayer;
using System.Collections.Generic;

namespace Fennorix.DataLayer.Flows.FlowStageToDataAdapters
{
    public interface IFlowStageToDataAdapter : IDataAdapter<FlowStageTo>
    {
        void UpdateFlowStageTo(FlowStageTo persistibleObject, DataAccessContext context);
        /// <summary>
        /// The isPushNotification flag lets one member serve two delivery channels, so callers must
        /// pass which channel delivered the stage.
        /// </summary>
        void UpdateDeliveredDate(FlowStageTo persistibleObject, bool isPushNotification, DataAccessContext context);
        List<FlowStageTo> GetAllStagesToForUser(User user, DataAccessContext context);
    }
}
