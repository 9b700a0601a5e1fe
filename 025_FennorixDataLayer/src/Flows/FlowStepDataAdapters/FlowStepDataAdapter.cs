using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer.Security;
using Fennorix.BusinessLayer.Templates;
using Fennorix.BusinessLayer.Flows;
using Fennorix.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowStepDataAdapters
{
    /// <summary>
    /// The steps a flow has run (table flow_step), each made from a template step.
    /// </summary>
    public class FlowStepDataAdapter : GenericDataAdapter<FlowStep>, IFlowStepDataAdapter
    {
        /// <summary>
        /// There is no SELECT prefix, so callers add it. Read takes these columns by position, 0 id
        /// through 8 started_flow_id.
        /// </summary>
        private const string Columns = "id, flow_id, template_step_id, name, description, status, time_started, previous_step_id, started_flow_id FROM flow_step";

        protected override void FillImplementation(FlowStep persistibleObject, DataAccessContext context)
        {
            var steps = Read("SELECT " + Columns + " WHERE id = @key", persistibleObject.Id, context);
            if (steps.Count == 0)
                throw new Qframework.Common.Exceptions.ObjectNotFoundException(persistibleObject.Id.ToString());
            FlowStep step = steps[0];
            persistibleObject.FlowId = step.FlowId;
            persistibleObject.TemplateStepId = step.TemplateStepId;
            persistibleObject.Name = step.Name;
            persistibleObject.Description = step.Description;
            persistibleObject.StepStatus = step.StepStatus;
            persistibleObject.TimeStarted = step.TimeStarted;
            persistibleObject.PreviousStepId = step.PreviousStepId;
            persistibleObject.StartedFlow = step.StartedFlow;
            // A template step the caller already set is kept. Otherwise a stub is built holding
            // only the id and the flow step's own name.
            if (persistibleObject.TemplateStep == null)
                persistibleObject.TemplateStep = new BusinessLayer.Templates.TemplateStep { Id = step.TemplateStepId, Name = step.Name };
            // The previous step is a stub holding only its id; nothing else of it is loaded.
            if (persistibleObject.PreviousStep == null && step.PreviousStepId.HasValue)
                persistibleObject.PreviousStep = new FlowStep { Id = step.PreviousStepId.Value };
        }

        protected override void DropImplementation(FlowStep persistibleObject, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM flow_step WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id));
        }

        public virtual void Insert(FlowStep step, DataAccessContext context)
        {
            // Assigning the id here lets the caller read it back after the insert.
            if (step.Id == Guid.Empty)
                step.Id = Guid.NewGuid();
            // started_flow_id is not written here but by UpdateStartedFlow, so a new row reads
            // back with StartedFlow null until then.
            DataAccessHelper.ExecuteNonQuery("INSERT INTO flow_step (id, flow_id, template_step_id, name, description, status, time_started, previous_step_id) " +
                "VALUES (@id, @flow, @templateStep, @name, @description, @status, @started, @previous)", context,
                DataAccessHelper.CreateParameter(context, "id", step.Id),
                DataAccessHelper.CreateParameter(context, "flow", step.FlowId),
                DataAccessHelper.CreateParameter(context, "templateStep", step.TemplateStepId),
                DataAccessHelper.CreateParameter(context, "name", (object)step.Name ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "description", (object)step.Description ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "status", (int)step.StepStatus),
                DataAccessHelper.CreateParameter(context, "started", step.TimeStarted),
                DataAccessHelper.CreateParameter(context, "previous", step.PreviousStepId.HasValue ? (object)step.PreviousStepId.Value : DBNull.Value));
        }

        public virtual void UpdateStatus(FlowStep step, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("UPDATE flow_step SET status = @status WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "status", (int)step.StepStatus),
                DataAccessHelper.CreateParameter(context, "id", step.Id));
        }

        /// <summary>
        /// Records the flow the step started.
        /// </summary>
        public virtual void UpdateStartedFlow(FlowStep step, DataAccessContext context)
        {
            // StartedFlow must be set, since its Id is read.
            DataAccessHelper.ExecuteNonQuery("UPDATE flow_step SET started_flow_id = @started WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "started", step.StartedFlow.Id),
                DataAccessHelper.CreateParameter(context, "id", step.Id));
        }

        /// <summary>
        /// The steps that started the given flow.
        /// </summary>
        public virtual List<FlowStep> GetStepsStartingFlow(Guid flowId, DataAccessContext context)
        {
            return Read("SELECT " + Columns + " WHERE started_flow_id = @key", flowId, context);
        }

        /// <summary>
        /// The steps of a flow in the order they started.
        /// </summary>
        public virtual List<FlowStep> GetFlowSteps(Guid flowId, DataAccessContext context)
        {
            // id breaks ties between steps started at the same time, so the order is repeatable
            // and GetFlowStep's LastOrDefault picks the same row each time.
            return Read("SELECT " + Columns + " WHERE flow_id = @key ORDER BY time_started, id", flowId, context);
        }

        /// <summary>
        /// The step class of each template step a flow's steps stand at, by template step.
        /// </summary>
        public virtual Dictionary<Guid, Guid> GetFlowStepClasses(Guid flowId, DataAccessContext context)
        {
            // Keys are template step ids. DISTINCT drops the pairs repeated by several runs of one
            // template step, and the indexer keeps the last class read for any key returned twice.
            var classes = new Dictionary<Guid, Guid>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT DISTINCT ts.id, ts.step_class_id FROM flow_step s JOIN template_step ts ON ts.id = s.template_step_id WHERE s.flow_id = @flow", context,
                DataAccessHelper.CreateParameter(context, "flow", flowId)))
            {
                while (reader.Read())
                    classes[reader.GetGuid(0)] = reader.GetGuid(1);
            }
            return classes;
        }

        public virtual void FillFlowStepTo(FlowStep flowStep, DataAccessContext context)
        {
            // The step-to methods key on FlowStepId, while the flow_step row methods key on Id.
            flowStep.FlowStepTos = DataAdapterFactory.Instance.GetFlowStepToDataAdapter(TenantId).GetByFlowStep(flowStep.FlowStepId, context);
        }

        /// <summary>
        /// The users the runs of the template step in the flow were addressed to.
        /// </summary>
        public virtual List<SecurityMember> GetFlowStepRecipients(Flow flow, Guid templateStepId, DataAccessContext context)
        {
            var members = new List<SecurityMember>();
            // DISTINCT lists a user addressed by several runs once. Recipient rows with no user_id
            // are skipped.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT DISTINCT t.user_id FROM flow_step_to t JOIN flow_step s ON s.id = t.flow_step_id " +
                "WHERE s.flow_id = @flow AND s.template_step_id = @step AND t.user_id IS NOT NULL", context,
                DataAccessHelper.CreateParameter(context, "flow", flow.Id),
                DataAccessHelper.CreateParameter(context, "step", templateStepId)))
            {
                while (reader.Read())
                    members.Add(new SecurityMember { Id = reader.GetGuid(0) });
            }
            return members;
        }

        /// <summary>
        /// The last run of the step of that name in the flow, or null; steps are stored without
        /// their type, so the name alone chooses.
        /// </summary>
        public virtual FlowStep GetFlowStep(Flow flow, string flowStepName, StepType stepType, DataAccessContext context)
        {
            // All of the flow's steps are read, and the last match in start order wins, so a
            // repeated step yields its latest run.
            return GetFlowSteps(flow.Id, context).LastOrDefault(s => s.Name == flowStepName);
        }

        public virtual void CreateFlowStepTo(FlowStep flowStep, string subject, DataAccessContext readContext, DataAccessContext writeContext, out List<string> invalidExternalAddressees)
        {
            // The out list is always returned empty. Each recipient is inserted through
            // writeContext only.
            invalidExternalAddressees = new List<string>();
            foreach (FlowStepTo stepTo in flowStep.FlowStepTos)
                DataAdapterFactory.Instance.GetFlowStepToDataAdapter(TenantId).Insert(stepTo, writeContext);
        }

        public virtual void UpdateFlowStepTo(FlowStep flowStep, DataAccessContext context)
        {
            foreach (FlowStepTo stepTo in flowStep.FlowStepTos)
                DataAdapterFactory.Instance.GetFlowStepToDataAdapter(TenantId).UpdateProgressAndStatus(stepTo, context);
        }

        public virtual bool Exists(FlowStep step, DataAccessContext context)
        {
            // Convert.ToInt64 accepts the boxed count whatever numeric type the provider returns.
            return Convert.ToInt64(DataAccessHelper.ExecuteScalar("SELECT count(*) FROM flow_step WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "id", step.FlowStepId))) > 0;
        }

        public virtual void ResetStepTosResponse(FlowStep flowStep, DataAccessContext context)
        {
            // This clears the response of every recipient of the step and keeps their rows.
            DataAccessHelper.ExecuteNonQuery("UPDATE flow_step_to SET response_key = NULL, time_responded = NULL WHERE flow_step_id = @step", context,
                DataAccessHelper.CreateParameter(context, "step", flowStep.FlowStepId));
        }

        // Step actions, external addressees and a step's own stage are not stored; the engine makes the next steps.
        public virtual List<SecurityMember> GetFlowStepActionsRecipients(FlowStep flowStep, TemplateStepAction templateStepAction, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual List<string> GetFlowStepExternalRecipients(Flow flow, Guid templateStepId, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual void Renew(FlowStep flowStep, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual FlowStep CreateNextStep(FlowStep flowStep, FlowStepConnection outputConnector, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual List<FlowStep> CreateNextSteps(FlowStep flowStep, FlowStepConnection outputConnector, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual void FillFlowStepActions(FlowStep flowStep, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual void InsertFlowStepAction(FlowStepAction flowStepAction, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual void UpdateFlowStage(FlowStep flowStep, DataAccessContext context) { throw new NotSupportedException(); }

        private static List<FlowStep> Read(string sql, Guid key, DataAccessContext context)
        {
            var steps = new List<FlowStep>();
            // Only @key is bound, so every query passed here must name no other parameter.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context, DataAccessHelper.CreateParameter(context, "key", key)))
            {
                while (reader.Read())
                {
                    // NULL name and description become null. StartedFlow is a stub holding only
                    // the flow's id.
                    steps.Add(new FlowStep
                    {
                        Id = reader.GetGuid(0),
                        FlowId = reader.GetGuid(1),
                        TemplateStepId = reader.GetGuid(2),
                        Name = reader.IsDBNull(3) ? null : reader.GetString(3),
                        Description = reader.IsDBNull(4) ? null : reader.GetString(4),
                        StepStatus = (StepStatus)reader.GetInt32(5),
                        TimeStarted = reader.GetDateTime(6),
                        PreviousStepId = reader.IsDBNull(7) ? (Guid?)null : reader.GetGuid(7),
                        StartedFlow = reader.IsDBNull(8) ? null : new Flow(reader.GetGuid(8))
                    });
                }
            }
            return steps;
        }
    }
}
