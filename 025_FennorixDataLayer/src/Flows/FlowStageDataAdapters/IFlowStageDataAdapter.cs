using Fennorix.BusinessLayer.Flows;
using Qframework.Common.DataLayer;
using System;
using System.Collections.Generic;
using System.Data;

namespace Fennorix.DataLayer.Flows.FlowStageDataAdapters
{
    /// <summary>
    /// A DataAdapter for accessing FlowStage objects.
    /// </summary>
    public interface IFlowStageDataAdapter : IDataAdapter<FlowStage>
    {
        #region ' Interface '

        /// <summary>
        /// Returns the last stage of the flow execution.
        /// </summary>
        /// <param name="flowId">The flow identifier.</param>
        /// <param name="context"></param>
        /// <returns>The last stage of the flow execution.</returns>
        FlowStage GetLastStage(Guid flowId, DataAccessContext context);

        /// <summary>
        /// Returns the last stage for a given flow with the template stage id
        /// </summary>
        /// <param name="flowId"></param>
        /// <param name="templateStageId"></param>
        /// <param name="context"></param>
        FlowStage GetLastStage(Guid flowId, Guid templateStageId, DataAccessContext context);

        /// <summary>
        /// Gets the flow stage which was not dispatched and step alert has expired.
        /// </summary>
        /// <param name="isExpectedTime">If set to <c>true</c> [is expected time].</param>
        /// <param name="context">The context.</param>
        /// <returns>List of <see cref="FlowStage"/>.</returns>
        List<FlowStage> GetFlowStagesToDispatch(bool isExpectedTime, DataAccessContext context);

        /// <summary>
        /// Gets the stages of the flow.
        /// </summary>
        /// <param name="flowId">The flow identifier.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        List<FlowStage> GetFlowStages(Guid flowId, DataAccessContext context);

        /// <summary>
        /// Sets the state of the stage alert as dispatched.
        /// </summary>
        /// <param name="flowStageId">The flow stage identifier.</param>
        /// <param name="isExpectedTime">If set to <c>true</c> [is expected time].</param>
        /// <param name="context">The context.</param>
        void SetStageAlertAsDispatched(Guid flowStageId, bool isExpectedTime, DataAccessContext context);

        /// <summary>
        /// Gets the step history - all the iterations for the given step.
        /// </summary>
        /// <param name="flowStep">The flow step.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        List<FlowStageHistory> GetStepHistory(FlowStep flowStep, DataAccessContext context);

        /// <summary>
        /// Returns the history of a whole stage, which is broader than the history of a single
        /// step.
        /// </summary>
        List<FlowStageHistory> GetStageHistory(FlowStage stage, DataAccessContext context);

        /// <summary>
        /// Writes one history record for a stage iteration.
        /// </summary>
        void CreateHistory(FlowStageHistory history, DataAccessContext context);

        /// <summary>
        /// Removes the given history record.
        /// </summary>
        void DropHistory(FlowStageHistory history, DataAccessContext context);
        #endregion
    }
}
