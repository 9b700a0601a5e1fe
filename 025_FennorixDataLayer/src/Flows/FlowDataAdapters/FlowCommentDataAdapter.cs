using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common;
using Fennorix.BusinessLayer.Flows;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowDataAdapters
{
    /// <summary>
    /// The comments written on flows (table flow_comment).
    /// </summary>
    public class FlowCommentDataAdapter : IFlowCommentsDataAdapter
    {
        public Guid TenantId { get; set; }

        public virtual void Insert(Guid flowId, Guid? flowStepId, Guid? userId, string comment, DataAccessContext context)
        {
            // Each call makes a new id, so the same comment written twice gives two rows.
            // time_created is not written here; the ordering in GetComments and the cut in
            // DeleteCommentsAfter depend on the table filling it.
            DataAccessHelper.ExecuteNonQuery("INSERT INTO flow_comment (id, flow_id, flow_step_id, user_id, comment) VALUES (@id, @flow, @step, @user, @comment)", context,
                DataAccessHelper.CreateParameter(context, "id", Guid.NewGuid()),
                DataAccessHelper.CreateParameter(context, "flow", flowId),
                DataAccessHelper.CreateParameter(context, "step", flowStepId.HasValue ? (object)flowStepId.Value : DBNull.Value),
                DataAccessHelper.CreateParameter(context, "user", userId.HasValue ? (object)userId.Value : DBNull.Value),
                DataAccessHelper.CreateParameter(context, "comment", comment));
        }

        /// <summary>
        /// The flow's comments, oldest first: (id, step, user, text, time).
        /// </summary>
        public virtual List<Tuple<Guid, Guid?, Guid?, string, DateTime>> GetComments(Guid flowId, DataAccessContext context)
        {
            var comments = new List<Tuple<Guid, Guid?, Guid?, string, DateTime>>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT id, flow_step_id, user_id, comment, time_created FROM flow_comment WHERE flow_id = @flow ORDER BY time_created", context,
                DataAccessHelper.CreateParameter(context, "flow", flowId)))
            {
                while (reader.Read())
                {
                    comments.Add(Tuple.Create(reader.GetGuid(0), reader.IsDBNull(1) ? (Guid?)null : reader.GetGuid(1),
                        reader.IsDBNull(2) ? (Guid?)null : reader.GetGuid(2), reader.GetString(3), reader.GetDateTime(4)));
                }
            }
            return comments;
        }

        /// <summary>
        /// Writes the comment of the responding task (with its response, when asked), if it has one.
        /// </summary>
        public virtual void AddFlowComment(Flow flow, FlowStep currentStep, FlowStepTo currentStepTo, User user, EditActions editAction, DataAccessContext context, bool addResponseToComment = false)
        {
            // With no responding task there is no comment text, and the response key is not used
            // either.
            string comment = currentStepTo == null ? null : currentStepTo.Comments;
            if (addResponseToComment && currentStepTo != null && !string.IsNullOrEmpty(currentStepTo.ResponseKey))
                comment = string.IsNullOrEmpty(comment) ? currentStepTo.ResponseKey : currentStepTo.ResponseKey + ": " + comment;
            // When neither text nor response key is present, no row is written.
            if (!string.IsNullOrEmpty(comment))
                Insert(flow.Id, currentStep == null ? (Guid?)null : currentStep.FlowStepId, user == null ? (Guid?)null : user.Id, comment, context);
        }

        public virtual List<FlowComment> GetFlowComments(Guid flowId, DataAccessContext context)
        {
            // The user carries only its id here; anything else about the user has to be loaded
            // elsewhere.
            return GetComments(flowId, context).Select(c => new FlowComment { Id = c.Item1, FlowId = flowId, FlowStepId = c.Item2, User = c.Item3.HasValue ? new User(c.Item3.Value) : null, Comment = c.Item4, Date = c.Item5 }).ToList();
        }

        /// <summary>
        /// Drops the comments written after the given step started (the flow goes back to it).
        /// </summary>
        public virtual void DeleteCommentsAfter(Flow flow, FlowStep previousStep, DataAccessContext context)
        {
            // The cut is strictly later than the step's start, so comments stamped at that exact
            // time stay. If the step has no row or no time_started, the comparison is null and
            // nothing is deleted.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM flow_comment WHERE flow_id = @flow AND time_created > (SELECT time_started FROM flow_step WHERE id = @step)", context,
                DataAccessHelper.CreateParameter(context, "flow", flow.Id),
                DataAccessHelper.CreateParameter(context, "step", previousStep.FlowStepId));
        }

        // A flow object keeps no comment list: GetFlowComments reads them.
        public virtual void FillFlowComments(Flow flow, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual void FillFlowCommentsWhen(Flow flow, DateTime value, DataAccessContext context) { throw new NotSupportedException(); }
    }
}
