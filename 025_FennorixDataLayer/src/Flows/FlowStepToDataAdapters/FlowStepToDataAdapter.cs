using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Fennorix.BusinessLayer.Flows;
using Fennorix.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowStepToDataAdapters
{
    /// <summary>
    /// The assignees of a flow step, each with its status, progress and response (the tasks).
    /// </summary>
    public class FlowStepToDataAdapter : GenericDataAdapter<FlowStepTo>, IFlowStepToDataAdapter
    {
        /// <summary>
        /// The order of these columns must match the ordinals that Read uses (0 to 9). Adding or
        /// moving a column means changing Read as well.
        /// </summary>
        internal const string Columns = "t.id, t.flow_step_id, t.flow_id, t.user_id, t.status, t.progress, t.response_key, t.is_external, t.comments, t.locked_by";

        protected override void FillImplementation(FlowStepTo persistibleObject, DataAccessContext context)
        {
            // A missing id gives no rows. That is reported as ObjectNotFoundException carrying the
            // id, not as a null.
            var list = Read("SELECT " + Columns + " FROM flow_step_to t WHERE t.id = @key", persistibleObject.FlowStepToId, context);
            if (list.Count == 0)
                throw new Qframework.Common.Exceptions.ObjectNotFoundException(persistibleObject.FlowStepToId.ToString());
            // The caller's instance and its FlowStepToId are kept; only the other fields are
            // overwritten from the row that was read.
            Copy(list[0], persistibleObject);
        }

        protected override void DropImplementation(FlowStepTo persistibleObject, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM flow_step_to WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "id", persistibleObject.FlowStepToId));
        }

        public virtual void Insert(FlowStepTo stepTo, DataAccessContext context)
        {
            // An empty id is replaced before the insert, so the caller's object holds the new id
            // afterwards. LockedById is not written here.
            if (stepTo.FlowStepToId == Guid.Empty)
                stepTo.FlowStepToId = Guid.NewGuid();
            DataAccessHelper.ExecuteNonQuery("INSERT INTO flow_step_to (id, flow_step_id, flow_id, user_id, status, progress, response_key, is_external, comments) " +
                "VALUES (@id, @step, @flow, @user, @status, @progress, @response, @external, @comments)", context,
                DataAccessHelper.CreateParameter(context, "id", stepTo.FlowStepToId),
                DataAccessHelper.CreateParameter(context, "step", stepTo.FlowStepId),
                DataAccessHelper.CreateParameter(context, "flow", stepTo.FlowId),
                DataAccessHelper.CreateParameter(context, "user", (object)stepTo.UserId ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "status", (int)stepTo.Status),
                DataAccessHelper.CreateParameter(context, "progress", (int)stepTo.Progress),
                DataAccessHelper.CreateParameter(context, "response", (object)stepTo.ResponseKey ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "external", stepTo.IsExternal),
                DataAccessHelper.CreateParameter(context, "comments", (object)stepTo.Comments ?? DBNull.Value));
        }

        public virtual void UpdateProgressAndStatus(FlowStepTo flowStepTo, DataAccessContext context)
        {
            // Only status and progress are written; the response, user and lock stay as stored.
            DataAccessHelper.ExecuteNonQuery("UPDATE flow_step_to SET status = @status, progress = @progress WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "status", (int)flowStepTo.Status),
                DataAccessHelper.CreateParameter(context, "progress", (int)flowStepTo.Progress),
                DataAccessHelper.CreateParameter(context, "id", flowStepTo.FlowStepToId));
        }

        /// <summary>
        /// Records an assignee's response.
        /// </summary>
        public virtual void UpdateResponse(FlowStepTo flowStepTo, DataAccessContext context)
        {
            // The check runs before the write, so an override that throws leaves the row
            // unchanged. time_responded comes from the database clock, and GetResponses orders by
            // it.
            ValidateResponse(flowStepTo, context);
            DataAccessHelper.ExecuteNonQuery("UPDATE flow_step_to SET response_key = @response, comments = @comments, status = @status, progress = @progress, time_responded = now() WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "response", (object)flowStepTo.ResponseKey ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "comments", (object)flowStepTo.Comments ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "status", (int)flowStepTo.Status),
                DataAccessHelper.CreateParameter(context, "progress", (int)flowStepTo.Progress),
                DataAccessHelper.CreateParameter(context, "id", flowStepTo.FlowStepToId));
        }

        /// <summary>
        /// Checks the response against what is stored before it is recorded; an engine's adapter
        /// checks its key. Here the flow's engine has checked it against the step's responses.
        /// </summary>
        protected virtual void ValidateResponse(FlowStepTo persistibleObject, DataAccessContext context)
        {
        }

        /// <summary>
        /// Gives the task to another user (assignment, delegation) with a status, and to its lock
        /// holder (check-out, check-in).
        /// </summary>
        public virtual void UpdateUserAndStatus(FlowStepTo flowStepTo, DataAccessContext context)
        {
            // All three columns are written every time: a null UserId or LockedById clears its
            // column, so the object must hold the current user, status and lock.
            DataAccessHelper.ExecuteNonQuery("UPDATE flow_step_to SET user_id = @user, status = @status, locked_by = @locked WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "user", flowStepTo.UserId.HasValue ? (object)flowStepTo.UserId.Value : DBNull.Value),
                DataAccessHelper.CreateParameter(context, "status", (int)flowStepTo.Status),
                DataAccessHelper.CreateParameter(context, "locked", (object)flowStepTo.LockedById ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "id", flowStepTo.FlowStepToId));
        }

        /// <summary>
        /// The responses given on a flow's tasks, oldest first: (task, user, response, time).
        /// </summary>
        public virtual List<Tuple<Guid, Guid, string, DateTime>> GetResponses(Guid flowId, DataAccessContext context)
        {
            var responses = new List<Tuple<Guid, Guid, string, DateTime>>();
            // Rows with no response or no user are left out, so GetGuid(1) and GetString(2) never
            // meet a NULL.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT id, user_id, response_key, time_responded FROM flow_step_to " +
                "WHERE flow_id = @flow AND response_key IS NOT NULL AND user_id IS NOT NULL ORDER BY time_responded", context,
                DataAccessHelper.CreateParameter(context, "flow", flowId)))
            {
                while (reader.Read())
                    responses.Add(Tuple.Create(reader.GetGuid(0), reader.GetGuid(1), reader.GetString(2), reader.GetDateTime(3)));
            }
            return responses;
        }

        /// <summary>
        /// The notices of a flow's steps to their addressees, the first of each: (step, user,
        /// dispatched, delivered, read), from the actions fired on the steps.
        /// </summary>
        public virtual List<Tuple<Guid, Guid, DateTime?, DateTime?, DateTime?>> GetNotices(Guid flowId, DataAccessContext context)
        {
            var notices = new List<Tuple<Guid, Guid, DateTime?, DateTime?, DateTime?>>();
            // min is taken per column, so each time is the earliest across all the step's actions
            // to that user. Example: dispatched 9:00 on one action and 10:00 on another, read only
            // at 10:05, gives (9:00, ..., 10:05). A NULL is ignored unless every action has one.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT a.flow_step_id, x.user_id, min(x.time_dispatched), min(x.time_delivered), min(x.time_read) " +
                "FROM flow_step_action_to x JOIN flow_step_action a ON a.id = x.flow_step_action_id WHERE a.flow_id = @flow AND x.user_id IS NOT NULL GROUP BY a.flow_step_id, x.user_id", context,
                DataAccessHelper.CreateParameter(context, "flow", flowId)))
            {
                // The helper reads the current row, so it is only valid inside the loop after
                // reader.Read().
                Func<int, DateTime?> time = i => reader.IsDBNull(i) ? (DateTime?)null : reader.GetDateTime(i);
                while (reader.Read())
                    notices.Add(Tuple.Create(reader.GetGuid(0), reader.GetGuid(1), time(2), time(3), time(4)));
            }
            return notices;
        }

        public virtual List<FlowStepTo> GetByFlowStep(Guid flowStepId, DataAccessContext context)
        {
            // Ordering by id makes the order stable; GetTaskIdByRecipient relies on it to take the
            // first match.
            return Read("SELECT " + Columns + " FROM flow_step_to t WHERE t.flow_step_id = @key ORDER BY t.id", flowStepId, context);
        }

        /// <summary>
        /// The open tasks of a user: assignments of running steps that wait for a response.
        /// </summary>
        public virtual List<FlowStepTo> GetPendingByUser(Guid userId, DataAccessContext context)
        {
            // The tenant filter comes through the flow join, with @tenant bound by Read. Answered
            // tasks and tasks with status 16 or 19 are left out.
            return Read("SELECT " + Columns + " FROM flow_step_to t JOIN flow f ON f.id = t.flow_id " +
                "WHERE t.user_id = @key AND f.tenant_id = @tenant AND t.response_key IS NULL AND t.status NOT IN (16, 19) ORDER BY t.id", userId, context);
        }

        public virtual Dictionary<Guid, int> GetUsersTaskLoad(List<User> users, Guid? templateId, DataAccessContext context)
        {
            return GetUsersTaskLoad(users.Select(u => u.Id).ToArray(), templateId, context);
        }

        /// <summary>
        /// The number of pending tasks of each user, of the template's flows when one is given.
        /// </summary>
        public virtual Dictionary<Guid, int> GetUsersTaskLoad(Guid[] userIds, Guid? templateId, DataAccessContext context)
        {
            var load = new Dictionary<Guid, int>();
            foreach (Guid userId in userIds)
            {
                // When a template is given, each pending task costs one scalar query, so the cost
                // grows with users times tasks. Without a template every pending task counts. A
                // duplicate user id just overwrites its entry, and an empty array gives an empty
                // dictionary.
                load[userId] = GetPendingByUser(userId, context).Count(t => !templateId.HasValue || Convert.ToInt64(DataAccessHelper.ExecuteScalar(
                    "SELECT count(*) FROM flow f JOIN template_version v ON v.id = f.template_version_id WHERE f.id = @flow AND v.template_id = @template", context,
                    DataAccessHelper.CreateParameter(context, "flow", t.FlowId),
                    DataAccessHelper.CreateParameter(context, "template", templateId.Value))) > 0);
            }
            return load;
        }

        /// <summary>
        /// The user's tasks whose steps started in the period (either end open).
        /// </summary>
        public virtual List<FlowStepTo> GetUserStepsTo(User user, DateTime? from, DateTime? to, DataAccessContext context)
        {
            var result = new List<FlowStepTo>();
            foreach (FlowStepTo stepTo in GetAllStepsToForUser(user, context))
            {
                // One query is made per task. The cast needs the step to have a non-null
                // time_started.
                var started = (DateTime)DataAccessHelper.ExecuteScalar("SELECT time_started FROM flow_step WHERE id = @id", context,
                    DataAccessHelper.CreateParameter(context, "id", stepTo.FlowStepId));
                // Both ends are inclusive: with from equal to to, a step started at exactly that
                // instant is kept.
                if ((!from.HasValue || started >= from.Value) && (!to.HasValue || started <= to.Value))
                    result.Add(stepTo);
            }
            return result;
        }

        public virtual List<FlowStepTo> GetAllStepsToForUser(User user, DataAccessContext context)
        {
            // Unlike GetPendingByUser, this keeps answered tasks and every status, but still only
            // within the tenant.
            return Read("SELECT " + Columns + " FROM flow_step_to t JOIN flow f ON f.id = t.flow_id WHERE t.user_id = @key AND f.tenant_id = @tenant ORDER BY t.id", user.Id, context);
        }

        public virtual void CheckOutFlowStepTo(FlowStepTo flowStepTo, User user, DataAccessContext context)
        {
            // The lock is written through UpdateUserAndStatus, so any unsaved UserId or Status on
            // the object is stored along with it.
            flowStepTo.LockedById = user.Id;
            UpdateUserAndStatus(flowStepTo, context);
        }

        public virtual void CheckInFlowStepTo(FlowStepTo flowStepTo, DataAccessContext context)
        {
            flowStepTo.LockedById = null;
            UpdateUserAndStatus(flowStepTo, context);
        }

        public virtual bool Exists(FlowStepTo flowStepTo, DataAccessContext context)
        {
            // count(*) may come back as int or long depending on the provider; Convert.ToInt64
            // accepts either.
            return Convert.ToInt64(DataAccessHelper.ExecuteScalar("SELECT count(*) FROM flow_step_to WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "id", flowStepTo.FlowStepToId))) > 0;
        }

        /// <summary>
        /// The users of the flow's pending tasks.
        /// </summary>
        public virtual List<SecurityMember> GetCurrentTaskAddressees(Guid flowId, DataAccessContext context)
        {
            // user_id IS NOT NULL makes UserId.Value safe. Distinct lists a user with several
            // pending tasks once, and only Id is set on each member.
            return Read("SELECT " + Columns + " FROM flow_step_to t WHERE t.flow_id = @key AND t.response_key IS NULL AND t.status NOT IN (16, 19) AND t.user_id IS NOT NULL", flowId, context)
                .Select(t => t.UserId.Value).Distinct().Select(id => new SecurityMember { Id = id }).ToList();
        }

        /// <summary>
        /// The user's task of the step, or an empty id.
        /// </summary>
        public virtual Guid GetTaskIdByRecipient(FlowStep step, User user, DataAccessContext context)
        {
            // If the user has several tasks on the step, the one with the lowest id wins.
            // Guid.Empty stands for none.
            FlowStepTo stepTo = GetByFlowStep(step.FlowStepId, context).FirstOrDefault(t => t.UserId == user.Id);
            return stepTo == null ? Guid.Empty : stepTo.FlowStepToId;
        }

        // Delivery times are not stored.
        public virtual void UpdateDeliveredDate(FlowStepTo flowStepTo, bool isPushNotification, DataAccessContext context) { throw new NotSupportedException(); }

        private List<FlowStepTo> Read(string sql, object key, DataAccessContext context)
        {
            var result = new List<FlowStepTo>();
            // @tenant is bound on every call, even when the SQL only uses @key.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context,
                DataAccessHelper.CreateParameter(context, "key", key),
                DataAccessHelper.CreateParameter(context, "tenant", TenantId)))
            {
                while (reader.Read())
                {
                    // Progress is read as a 16-bit value and narrowed to byte. Outside a checked
                    // context only its low byte survives (300 gives 44).
                    result.Add(new FlowStepTo
                    {
                        FlowStepToId = reader.GetGuid(0),
                        FlowStepId = reader.GetGuid(1),
                        FlowId = reader.GetGuid(2),
                        UserId = reader.IsDBNull(3) ? (Guid?)null : reader.GetGuid(3),
                        Status = (StepToStatus)reader.GetInt32(4),
                        Progress = (byte)reader.GetInt16(5),
                        ResponseKey = reader.IsDBNull(6) ? null : reader.GetString(6),
                        IsExternal = reader.GetBoolean(7),
                        Comments = reader.IsDBNull(8) ? null : reader.GetString(8),
                        LockedById = reader.IsDBNull(9) ? (Guid?)null : reader.GetGuid(9)
                    });
                }
            }
            return result;
        }

        private static void Copy(FlowStepTo from, FlowStepTo to)
        {
            to.FlowStepId = from.FlowStepId;
            to.FlowId = from.FlowId;
            to.UserId = from.UserId;
            to.Status = from.Status;
            to.Progress = from.Progress;
            to.ResponseKey = from.ResponseKey;
            to.IsExternal = from.IsExternal;
            to.Comments = from.Comments;
            to.LockedById = from.LockedById;
        }
    }
}
