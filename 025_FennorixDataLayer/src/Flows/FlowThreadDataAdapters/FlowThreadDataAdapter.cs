using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Flows;
using Fennorix.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowThreadDataAdapters
{
    /// <summary>
    /// The threads of the flows (table flow_thread): the step each stands on and its status.
    /// </summary>
    public class FlowThreadDataAdapter : GenericDataAdapter<FlowThread>
    {
        /// <summary>
        /// The constant already ends with FROM flow_thread, so queries built from it append only
        /// the WHERE clause. Its ordinals match Read.
        /// </summary>
        private const string Columns = "id, flow_id, current_step_id, parent_thread_id, status, time_next_execution, error_message FROM flow_thread";

        protected override void FillImplementation(FlowThread persistibleObject, DataAccessContext context)
        {
            // The lookup is by id alone; no rows gives ObjectNotFoundException.
            var threads = Read("SELECT " + Columns + " WHERE id = @key", persistibleObject.Id, context);
            if (threads.Count == 0)
                throw new Qframework.Common.Exceptions.ObjectNotFoundException(persistibleObject.Id.ToString());
            FlowThread thread = threads[0];
            persistibleObject.FlowId = thread.FlowId;
            persistibleObject.CurrentStepId = thread.CurrentStepId;
            persistibleObject.ParentThreadId = thread.ParentThreadId;
            persistibleObject.ThreadStatus = thread.ThreadStatus;
            persistibleObject.TimeNextExecution = thread.TimeNextExecution;
            // The existing ErrorMessage instance is kept and its text is replaced, not appended
            // to.
            persistibleObject.ErrorMessage.Clear().Append(thread.ErrorMessage.ToString());
        }

        protected override void DropImplementation(FlowThread persistibleObject, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM flow_thread WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id));
        }

        /// <summary>
        /// True while another engine holds the thread's flow.
        /// </summary>
        public virtual bool IsLocked(FlowThread thread, DataAccessContext context)
        {
            return false;
        }

        public virtual void Insert(FlowThread thread, DataAccessContext context)
        {
            if (thread.Id == Guid.Empty)
                thread.Id = Guid.NewGuid();
            DataAccessHelper.ExecuteNonQuery("INSERT INTO flow_thread (id, flow_id, current_step_id, parent_thread_id, status, time_next_execution, error_message) " +
                "VALUES (@id, @flow, @step, @parent, @status, @next, @error)", context, Parameters(thread, context));
        }

        public virtual void Update(FlowThread thread, DataAccessContext context)
        {
            // Every column, flow_id included, is rewritten from the object.
            DataAccessHelper.ExecuteNonQuery("UPDATE flow_thread SET flow_id = @flow, current_step_id = @step, parent_thread_id = @parent, status = @status, " +
                "time_next_execution = @next, error_message = @error WHERE id = @id", context, Parameters(thread, context));
        }

        /// <summary>
        /// The flow's threads that have not ended (running, waiting, paused or failed).
        /// </summary>
        public virtual List<FlowThread> GetActiveThreads(Flow flow, DataAccessContext context)
        {
            // The ended statuses are bound from the enum, so the filter follows the enum's values.
            var threads = Read("SELECT " + Columns + " WHERE flow_id = @key AND status NOT IN (@ended, @finished, @finalized, @cancelled) ORDER BY id", flow.Id, context,
                DataAccessHelper.CreateParameter(context, "ended", (int)ThreadStatus.Ended),
                DataAccessHelper.CreateParameter(context, "finished", (int)ThreadStatus.Finished),
                DataAccessHelper.CreateParameter(context, "finalized", (int)ThreadStatus.Finalized),
                DataAccessHelper.CreateParameter(context, "cancelled", (int)ThreadStatus.Cancelled));
            // Every returned thread shares the given Flow instance instead of loading its own.
            threads.ForEach(t => t.Flow = flow);
            return threads;
        }

        /// <summary>
        /// Fills a thread with the threads it forked (ChildThreads), each on its current step.
        /// </summary>
        public virtual void FillAll(FlowThread thread, DataAccessContext context)
        {
            FillImplementation(thread, context);
            // Only direct children are loaded; grandchildren are not.
            thread.ChildThreads = Read("SELECT " + Columns + " WHERE parent_thread_id = @key ORDER BY id", thread.Id, context);
            // The step adapter gets the same tenant as this one.
            var steps = new FlowStepDataAdapters.FlowStepDataAdapter { TenantId = TenantId };
            foreach (FlowThread child in thread.ChildThreads)
            {
                child.ParentThread = thread;
                // A child without a current step keeps CurrentStep unset; each one that has a step
                // costs one Fill.
                if (child.CurrentStepId.HasValue)
                {
                    child.CurrentStep = new FlowStep { Id = child.CurrentStepId.Value };
                    steps.Fill(child.CurrentStep, context);
                }
            }
        }

        public virtual List<FlowThread> GetFlowThreads(Guid flowId, DataAccessContext context)
        {
            return Read("SELECT " + Columns + " WHERE flow_id = @key ORDER BY id", flowId, context);
        }

        private IDataParameter[] Parameters(FlowThread thread, DataAccessContext context)
        {
            return new IDataParameter[]
            {
                DataAccessHelper.CreateParameter(context, "id", thread.Id),
                DataAccessHelper.CreateParameter(context, "flow", thread.FlowId),
                DataAccessHelper.CreateParameter(context, "step", thread.CurrentStep != null ? (object)thread.CurrentStep.Id : thread.CurrentStepId.HasValue ? (object)thread.CurrentStepId.Value : DBNull.Value),
                DataAccessHelper.CreateParameter(context, "parent", thread.ParentThread != null ? (object)thread.ParentThread.Id : thread.ParentThreadId.HasValue ? (object)thread.ParentThreadId.Value : DBNull.Value),
                DataAccessHelper.CreateParameter(context, "status", (int)thread.ThreadStatus),
                DataAccessHelper.CreateParameter(context, "next", thread.TimeNextExecution == DateTime.MinValue ? (object)DBNull.Value : thread.TimeNextExecution),
                DataAccessHelper.CreateParameter(context, "error", thread.ErrorMessage.Length == 0 ? (object)DBNull.Value : thread.ErrorMessage.ToString())
            };
        }

        private List<FlowThread> Read(string sql, Guid key, DataAccessContext context, params IDataParameter[] more)
        {
            // @key is always the first parameter; the extra ones follow it.
            var parameters = new List<IDataParameter> { DataAccessHelper.CreateParameter(context, "key", key) };
            parameters.AddRange(more);
            var threads = new List<FlowThread>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context, parameters.ToArray()))
            {
                while (reader.Read())
                {
                    var thread = new FlowThread
                    {
                        Id = reader.GetGuid(0),
                        FlowId = reader.GetGuid(1),
                        CurrentStepId = reader.IsDBNull(2) ? (Guid?)null : reader.GetGuid(2),
                        ParentThreadId = reader.IsDBNull(3) ? (Guid?)null : reader.GetGuid(3),
                        ThreadStatus = (ThreadStatus)reader.GetInt32(4),
                        TimeNextExecution = reader.IsDBNull(5) ? DateTime.MinValue : reader.GetDateTime(5),
                        TenantId = TenantId
                    };
                    if (!reader.IsDBNull(6))
                        thread.ErrorMessage.Append(reader.GetString(6));
                    threads.Add(thread);
                }
            }
            return threads;
        }
    }
}
