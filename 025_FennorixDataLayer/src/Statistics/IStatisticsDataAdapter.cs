/*
 * Declares reporting queries over flows, stages and tasks. Unlike most adapters here it does not
 * inherit IDataAdapter. Queries are scoped either by a templateId or by a packageList of Guids,
 * and most take a nullable DateTime timeInterval. FillActivityChart is the only one that fills its
 * argument instead of returning a list.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Statistics;
using Fennorix.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Statistics
{
    public interface IStatisticsDataAdapter
    {
        /// <summary>
        /// Template-scoped, like the other stage reports; timeInterval is nullable.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<FlowLoadByStage> GetActiveFlowsByStage(Guid templateId, DateTime? timeInterval, DataAccessContext context);

        /// <summary>
        /// Returns nothing: results go into the passed ActivityChart, and timeZone is passed as a
        /// string.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        void FillActivityChart(ActivityChart msg, List<Guid> packageList, string timeZone, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<StageTracking> GetFlowAverageTimeByStage(Guid templateId, DateTime? timeInterval, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<FlowLoad> GetPresentFlowLoadByStatus(List<Guid> packageList, DateTime? timeInterval, DataAccessContext context);

        /// <summary>
        /// Like GetPresentFlowLoadByStatus above but with an extra nullable FlowStatus.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<FlowLoad> GetPresentFlowLoadByFlag(List<Guid> packageList, DateTime? timeInterval, FlowStatus? flowStatus, DataAccessContext context);

        /// <summary>
        /// Overloaded: this one narrows to one requestedUser, the next covers the package list
        /// without a user.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<UserTaskLoad> GetUserTaskLoad(User requestedUser, List<Guid> packageList, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<UserTaskLoad> GetUserTaskLoad(List<Guid> packageList, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<Flow> GetFinalizedFlows(List<Guid> packageList, DateTime? timeInterval, DataAccessContext context);

        /// <summary>
        /// Combines package and time scope with a single userId and taskId, both Guids.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<FlowStep> GetRespondedTasks(List<Guid> packageList, DateTime? timeInterval, Guid userId, Guid taskId, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<TemplateTask> GetPackageTasksByUser(List<Guid> packageList, DateTime? timeInterval, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<TemplateUserTask> GetTasksByUser(List<Guid> packageList, DateTime? timeInterval, DataAccessContext context);

        /// <summary>
        /// Narrows one template to one stageId and returns StageDispersion entries.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<StageDispersion> GetFlowTimeByStageDispersion(Guid templateId, Guid stageId, DateTime? timeInterval, DataAccessContext context);
    }
}
