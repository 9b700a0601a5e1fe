using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Lists;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Templates;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer.Templates.Items;

namespace Fennorix.DataLayer.Flows.FlowDataAdapters
{
    /// <summary>
    /// The flows of a tenant and their data values (tables flow and flow_data).
    /// </summary>
    public class FlowDataAdapter : GenericDataAdapter<Flow>, IFlowDataAdapter
    {
        /// <summary>
        /// Ends with "FROM flow" so callers append only the WHERE part. ReadFlow reads these
        /// columns by position, so their order has to match it.
        /// </summary>
        private const string Columns = "id, template_version_id, name, description, status, starter_user_id, time_started, time_finished, current_stage_id, correlative_id FROM flow";

        protected override void FillImplementation(Flow persistibleObject, DataAccessContext context)
        {
            // A flow the tenant does not have is an error here, unlike Read, which returns false.
            if (!Read(persistibleObject, context))
                throw new Qframework.Common.Exceptions.ObjectNotFoundException(persistibleObject.Id.ToString());
        }

        protected override void DropImplementation(Flow persistibleObject, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM flow WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id));
        }

        /// <summary>
        /// Reads the flow's own columns; false when the tenant has no such flow.
        /// </summary>
        public virtual bool Read(Flow flow, DataAccessContext context)
        {
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT " + Columns + " WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "id", flow.Id)))
            {
                if (!reader.Read())
                    return false;
                ReadFlow(reader, flow);
                return true;
            }
        }

        public virtual void Insert(Flow flow, DataAccessContext context)
        {
            // An empty id is replaced before the insert, so the caller's flow carries the id that
            // the data rows and the thread are written with.
            if (flow.Id == Guid.Empty)
                flow.Id = Guid.NewGuid();
            // The adapter's tenant always wins over whatever the flow held.
            flow.TenantId = TenantId;
            // correlative_id is produced by the insert and read back. Convert.ToInt64 accepts
            // whichever numeric type the scalar comes back as. time_finished and current_stage_id
            // are not written here; UpdateStatus and UpdateCurrentFlowStage write them.
            flow.CorrelativeId = Convert.ToInt64(DataAccessHelper.ExecuteScalar(
                "INSERT INTO flow (id, tenant_id, template_version_id, name, description, status, starter_user_id, time_started) " +
                "VALUES (@id, @tenant, @version, @name, @description, @status, @starter, @started) RETURNING correlative_id", context,
                DataAccessHelper.CreateParameter(context, "id", flow.Id),
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "version", flow.TemplateVersionId),
                DataAccessHelper.CreateParameter(context, "name", (object)flow.Name ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "description", (object)flow.Description ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "status", (int)flow.Status),
                DataAccessHelper.CreateParameter(context, "starter", flow.StarterUser == null ? (object)DBNull.Value : flow.StarterUser.Id),
                DataAccessHelper.CreateParameter(context, "started", flow.TimeStarted)));
        }

        public virtual void UpdateStatus(Flow flow, DataAccessContext context)
        {
            // A flow without TimeFinished clears any stored finish time.
            DataAccessHelper.ExecuteNonQuery("UPDATE flow SET status = @status, time_finished = @finished WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "status", (int)flow.Status),
                DataAccessHelper.CreateParameter(context, "finished", flow.TimeFinished.HasValue ? (object)flow.TimeFinished.Value : DBNull.Value),
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "id", flow.Id));
        }

        public virtual void UpdateNameAndDescription(Flow flow, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("UPDATE flow SET name = @name, description = @description WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "name", (object)flow.Name ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "description", (object)flow.Description ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "id", flow.Id));
        }

        /// <summary>
        /// Loads the flow's data values onto its data items, making an item for each template
        /// data of its version (the version's data must be on the flow's TemplateVersion).
        /// </summary>
        public virtual void FillFlowData(Flow flow, DataAccessContext context)
        {
            // Every template data of the version gets an item, even with no stored values. All
            // start as Unmodified, so a SaveFlowData straight after loading writes nothing.
            flow.Data.Clear();
            foreach (TemplateData templateData in flow.TemplateVersion.Data)
                flow.Data.Add(new FlowData { FlowId = flow.Id, TemplateData = templateData, Status = ItemStatus.Unmodified });
            // Ordering by position rebuilds each item's Values in the order SaveFlowData wrote
            // them.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT template_data_id, value FROM flow_data WHERE flow_id = @flow ORDER BY template_data_id, position", context,
                DataAccessHelper.CreateParameter(context, "flow", flow.Id)))
            {
                while (reader.Read())
                {
                    FlowData data = flow.FindData(reader.GetGuid(0));
                    // Stored values for data that the version no longer has are skipped.
                    if (data != null)
                        data.Values.Add(new FlowDataInstance(reader.IsDBNull(1) ? null : reader.GetString(1)));
                }
            }
        }

        /// <summary>
        /// Writes the values of the flow's data items that changed (any status but Unmodified).
        /// </summary>
        public virtual void SaveFlowData(Flow flow, DataAccessContext context)
        {
            foreach (FlowData data in flow.Data)
            {
                // A changed item is rewritten whole: its old rows are deleted and its values are
                // inserted at positions 0 to n-1. An item with no values ends with no rows.
                if (data.Status == ItemStatus.Unmodified)
                    continue;
                DataAccessHelper.ExecuteNonQuery("DELETE FROM flow_data WHERE flow_id = @flow AND template_data_id = @data", context,
                    DataAccessHelper.CreateParameter(context, "flow", flow.Id),
                    DataAccessHelper.CreateParameter(context, "data", data.TemplateData.Id));
                for (int i = 0; i < data.Values.Count; i++)
                {
                    DataAccessHelper.ExecuteNonQuery("INSERT INTO flow_data (flow_id, template_data_id, position, value) VALUES (@flow, @data, @position, @value)", context,
                        DataAccessHelper.CreateParameter(context, "flow", flow.Id),
                        DataAccessHelper.CreateParameter(context, "data", data.TemplateData.Id),
                        DataAccessHelper.CreateParameter(context, "position", i),
                        DataAccessHelper.CreateParameter(context, "value", (object)data.Values[i].Value ?? DBNull.Value));
                }
                // Marked unchanged only after its rows are written, so a second save does nothing
                // for it.
                data.Status = ItemStatus.Unmodified;
            }
        }

        /// <summary>
        /// The flows a user started, newest first.
        /// </summary>
        public virtual List<Flow> GetStartedByUser(Guid userId, DataAccessContext context)
        {
            var flows = new List<Flow>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT " + Columns + " WHERE tenant_id = @tenant AND starter_user_id = @user ORDER BY time_started DESC", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "user", userId)))
            {
                while (reader.Read())
                {
                    var flow = new Flow();
                    ReadFlow(reader, flow);
                    flows.Add(flow);
                }
            }
            return flows;
        }

        /// <summary>
        /// Stores the new flow, its data and its first thread, ready to run.
        /// </summary>
        public virtual Task<FlowThread> CreateNewFlowAsync(Flow flow, DataAccessContext context)
        {
            // Insert must come first: it settles flow.Id and the tenant that the data rows and the
            // thread use. All work is done before returning, so the task is already complete.
            Insert(flow, context);
            SaveFlowData(flow, context);
            var thread = new FlowThread { Id = Guid.NewGuid(), FlowId = flow.Id, TenantId = TenantId, Flow = flow, ThreadStatus = ThreadStatus.Ready };
            DataAdapterFactory.Instance.GetFlowThreadDataAdapter(TenantId).Insert(thread, context);
            return Task.FromResult(thread);
        }

        public virtual void FillStepByTemplateStepId(Flow flow, Guid templateStepId, DataAccessContext context)
        {
            // Only the runs of this template step are replaced; other loaded steps are kept. All
            // steps are read and then filtered.
            flow.Steps.RemoveAll(s => s.TemplateStepId == templateStepId);
            flow.Steps.AddRange(DataAdapterFactory.Instance.GetFlowStepDataAdapter(TenantId).GetFlowSteps(flow.Id, context).Where(s => s.TemplateStepId == templateStepId));
        }

        /// <summary>
        /// Loads the flow's steps; the constraints' parent filters need worklet steps, which are not
        /// stored, so every step of the flow is loaded.
        /// </summary>
        public virtual void FillSteps(Flow flow, FlowStepsConstraints constraints, DataAccessContext context)
        {
            flow.Steps.Clear();
            // The constraints are not applied; every step of the flow is loaded.
            flow.Steps.AddRange(DataAdapterFactory.Instance.GetFlowStepDataAdapter(TenantId).GetFlowSteps(flow.Id, context));
        }

        /// <summary>
        /// The runs of the step's template step in the flow, in the order they started.
        /// </summary>
        public virtual List<FlowStep> GetStepHistory(FlowStep flowStep, DataAccessContext context)
        {
            return DataAdapterFactory.Instance.GetFlowStepDataAdapter(TenantId).GetFlowSteps(flowStep.FlowId, context).Where(s => s.TemplateStepId == flowStep.TemplateStepId).ToList();
        }

        public virtual List<Flow> GetFlowsStartedByUser(User user, DataAccessContext context)
        {
            return GetStartedByUser(user.Id, context);
        }

        public virtual Task UpdateAllAsync(Flow flow, FlowStep flowStep, DataAccessContext context)
        {
            // Status, data, roles and then the step's status, all in the caller's context. A null
            // step only skips the last write.
            UpdateStatus(flow, context);
            SaveFlowData(flow, context);
            DataAdapterFactory.Instance.GetFlowRoleDataAdapter(TenantId).SaveFlowRoles(flow, context);
            if (flowStep != null)
                DataAdapterFactory.Instance.GetFlowStepDataAdapter(TenantId).UpdateStatus(flowStep, context);
            return Task.FromResult(0);
        }

        public virtual Task UpdateAllAsync(Flow flow, FlowStep flowStep, User user, EditActions editAction, DataAccessContext context)
        {
            // The user and the edit action are not recorded by this overload.
            return UpdateAllAsync(flow, flowStep, context);
        }

        public virtual void UpdateCurrentFlowStage(Flow persistibleObject, DataAccessContext context)
        {
            // A flow without a current stage clears the stored one.
            DataAccessHelper.ExecuteNonQuery("UPDATE flow SET current_stage_id = @stage WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "stage", persistibleObject.CurrentStageId.HasValue ? (object)persistibleObject.CurrentStageId.Value : DBNull.Value),
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id));
        }

        // A flow keeps no thread list, counters, events or log here, and who ended a flow is not stored.
        public virtual void FillThreads(Flow flow, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual List<FlowLogEntry> GetLogEntries(Flow flow, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual bool IsValidFlowLogEntriesCount(Flow flow, int entriesCount, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual void FillCounters(Flow flow, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual void UpdateCounters(Flow flow, FlowStep flowStep, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual List<Flow> GetFlowsEndedByUser(User user, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual void FillEvents(Flow flow, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual List<FlowLogEntry> GetLogEntriesWithUser(User user, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual void WriteLogEntry(FlowLogEntry logEntry, DataAccessContext context) { throw new NotSupportedException(); }

        private void ReadFlow(IDataReader reader, Flow flow)
        {
            flow.Id = reader.GetGuid(0);
            // The tenant is taken from the adapter, since it is not among the selected columns.
            flow.TenantId = TenantId;
            flow.TemplateVersionId = reader.GetGuid(1);
            flow.Name = reader.IsDBNull(2) ? null : reader.GetString(2);
            flow.Description = reader.IsDBNull(3) ? null : reader.GetString(3);
            // The status is stored as the enum's integer value, the same cast Insert and
            // UpdateStatus write.
            flow.Status = (FlowStatus)reader.GetInt32(4);
            flow.StarterUser = reader.IsDBNull(5) ? null : new User(reader.GetGuid(5));
            flow.TimeStarted = reader.GetDateTime(6);
            flow.TimeFinished = reader.IsDBNull(7) ? (DateTime?)null : reader.GetDateTime(7);
            flow.CurrentStageId = reader.IsDBNull(8) ? (Guid?)null : reader.GetGuid(8);
            flow.CorrelativeId = reader.GetInt64(9);
        }
    }
}
