/*
 * Flow persistence beyond the base IDataAdapter for Flow. It covers creating a flow, filling its
 * steps, threads, counters and events in place, and reading and writing its log. Full updates come
 * as two UpdateAllAsync overloads, one also taking the user and edit action, while UpdateCounters
 * works per step.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Lists;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowDataAdapters
{
    public interface IFlowDataAdapter : IDataAdapter<Flow>
    {
        /// <summary>
        /// Creation is asynchronous and yields a FlowThread rather than the flow, so callers
        /// needing the new thread must await it.
        /// </summary>
        Task<FlowThread> CreateNewFlowAsync(Flow flow, DataAccessContext context);
        
        void FillStepByTemplateStepId(Flow flow, Guid templateStepId, DataAccessContext context);

        void FillSteps(Flow flow, FlowStepsConstraints constraints, DataAccessContext context);
        
        List<FlowStep> GetStepHistory(FlowStep flowStep, DataAccessContext context);
        
        void FillThreads(Flow flow, DataAccessContext context);

        List<FlowLogEntry> GetLogEntries(Flow flow, DataAccessContext context);

        /// <summary>
        /// Per-flow counterpart of IsValidSystemParameterLogEntriesCount and
        /// IsValidExtendedPropertyLogEntriesCount, scoped to one flow's log entries.
        /// </summary>
        bool IsValidFlowLogEntriesCount(Flow flow, int entriesCount, DataAccessContext context);

        void FillCounters(Flow flow, DataAccessContext context);

        void UpdateCounters(Flow flow, FlowStep flowStep, DataAccessContext context);

        List<Flow> GetFlowsStartedByUser(User user, DataAccessContext context);

        List<Flow> GetFlowsEndedByUser(User user, DataAccessContext context);

        Task UpdateAllAsync(Flow flow, FlowStep flowStep, DataAccessContext context);

        Task UpdateAllAsync(Flow flow, FlowStep flowStep, User user, Qframework.Common.EditActions editAction, DataAccessContext context);

        void FillEvents(Flow flow, DataAccessContext context);

        List<FlowLogEntry> GetLogEntriesWithUser(User user, DataAccessContext context);

        /// <summary>
        /// Writes a new Flow Log 
        /// </summary>
        /// <param name="logEntry">The Log entry to Write</param>
        /// <param name="context">The Data Context.</param>
        void WriteLogEntry(FlowLogEntry logEntry, DataAccessContext context);

        void UpdateCurrentFlowStage(Flow persistibleObject, DataAccessContext context);
    }
}
