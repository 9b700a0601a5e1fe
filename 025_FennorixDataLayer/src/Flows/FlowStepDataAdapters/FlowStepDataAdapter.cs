using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Flows;
using Fennorix.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowStepDataAdapters
{
    /// <summary>
    /// The steps a flow has run (table flow_step), each made from a template step.
    /// </summary>
    public class FlowStepDataAdapter : GenericDataAdapter<FlowStep>
    {
        private const string Columns = "id, flow_id, template_step_id, name, description, status, time_started, previous_step_id FROM flow_step";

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
            if (persistibleObject.TemplateStep == null)
                persistibleObject.TemplateStep = new BusinessLayer.Templates.TemplateStep { Id = step.TemplateStepId, Name = step.Name };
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
            if (step.Id == Guid.Empty)
                step.Id = Guid.NewGuid();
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
        /// The steps of a flow in the order they started.
        /// </summary>
        public virtual List<FlowStep> GetFlowSteps(Guid flowId, DataAccessContext context)
        {
            return Read("SELECT " + Columns + " WHERE flow_id = @key ORDER BY time_started, id", flowId, context);
        }

        private static List<FlowStep> Read(string sql, Guid key, DataAccessContext context)
        {
            var steps = new List<FlowStep>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context, DataAccessHelper.CreateParameter(context, "key", key)))
            {
                while (reader.Read())
                {
                    steps.Add(new FlowStep
                    {
                        Id = reader.GetGuid(0),
                        FlowId = reader.GetGuid(1),
                        TemplateStepId = reader.GetGuid(2),
                        Name = reader.IsDBNull(3) ? null : reader.GetString(3),
                        Description = reader.IsDBNull(4) ? null : reader.GetString(4),
                        StepStatus = (StepStatus)reader.GetInt32(5),
                        TimeStarted = reader.GetDateTime(6),
                        PreviousStepId = reader.IsDBNull(7) ? (Guid?)null : reader.GetGuid(7)
                    });
                }
            }
            return steps;
        }
    }
}
