using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Flows;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowDataAdapters
{
    /// <summary>
    /// The comments written on flows (table flow_comment).
    /// </summary>
    public class FlowCommentDataAdapter
    {
        public Guid TenantId { get; set; }

        public virtual void Insert(Guid flowId, Guid? flowStepId, Guid? userId, string comment, DataAccessContext context)
        {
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
    }
}
