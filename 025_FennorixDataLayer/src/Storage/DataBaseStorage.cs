using System;
using System.Data;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Flows;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Storage
{
    /// <summary>
    /// Keeps the attachments' content in the database, beside their rows (flow_attachment holds
    /// the current content and the checked-out copy, flow_attachment_version the earlier ones).
    /// Works in the given data context, or in its own when there is none.
    /// </summary>
    public class DataBaseStorage : IStorage
    {
        /// <summary>
        /// May be null; then every statement opens and disposes a context of its own, so the two
        /// statements of CheckIn or RollBack do not share one.
        /// </summary>
        private readonly DataAccessContext context;

        public DataBaseStorage(DataAccessContext context)
        {
            this.context = context;
        }

        public Task Fill(FlowAttachment flowAttachment)
        {
            // A missing row or a NULL column both leave Content null.
            flowAttachment.Content = Scalar("SELECT content FROM flow_attachment WHERE id = @id", flowAttachment) as byte[];
            return Task.FromResult(0);
        }

        public void FillCheckOut(FlowAttachment flowAttachment)
        {
            flowAttachment.CheckoutContent = Scalar("SELECT checkout_content FROM flow_attachment WHERE id = @id", flowAttachment) as byte[];
            // Nothing checked out gives a size of 0.
            flowAttachment.CheckoutContentSize = flowAttachment.CheckoutContent == null ? 0 : flowAttachment.CheckoutContent.Length;
        }

        /// <summary>
        /// The working copy starts as the current content.
        /// </summary>
        public void CheckOut(FlowAttachment flowAttachment)
        {
            Execute("UPDATE flow_attachment SET checkout_content = content WHERE id = @id", flowAttachment);
        }

        /// <summary>
        /// Keeps the current content as a version; the checked-out copy becomes the current one.
        /// </summary>
        public void CheckIn(FlowAttachment flowAttachment)
        {
            // Must run first: the version copies the row's content as it is now, before it is
            // overwritten with the checked-out copy.
            GenerateVersion(flowAttachment).GetAwaiter().GetResult();
            // With nothing checked out, content becomes NULL and the size 0.
            Execute("UPDATE flow_attachment SET content = checkout_content, content_size = coalesce(length(checkout_content), 0), checkout_content = NULL WHERE id = @id", flowAttachment);
        }

        public void UndoCheckOut(FlowAttachment flowAttachment)
        {
            Execute("UPDATE flow_attachment SET checkout_content = NULL WHERE id = @id", flowAttachment);
        }

        public Task Delete(FlowAttachment flowAttachment)
        {
            // The row and its versions stay; only the content is cleared.
            Execute("UPDATE flow_attachment SET content = NULL, checkout_content = NULL, content_size = 0 WHERE id = @id", flowAttachment);
            return Task.FromResult(0);
        }

        public Task Update(FlowAttachment flowAttachment)
        {
            // Overwrites the current content without keeping a version.
            return Add(flowAttachment);
        }

        public Task UpdateCheckOut(FlowAttachment flowAttachment)
        {
            Execute("UPDATE flow_attachment SET checkout_content = @content WHERE id = @id", flowAttachment, flowAttachment.CheckoutContent);
            return Task.FromResult(0);
        }

        public Task Add(FlowAttachment flowAttachment)
        {
            flowAttachment.ContentSize = flowAttachment.Content == null ? 0 : flowAttachment.Content.Length;
            Execute("UPDATE flow_attachment SET content = @content, content_size = @size WHERE id = @id", flowAttachment, flowAttachment.Content);
            return Task.FromResult(0);
        }

        public Task GenerateVersion(FlowAttachment flowAttachment)
        {
            // The version keeps the row's own version number; nothing here raises it.
            Execute("INSERT INTO flow_attachment_version (attachment_id, version, content, content_size, created_by, created) " +
                "SELECT id, version, content, content_size, created_by, created FROM flow_attachment WHERE id = @id", flowAttachment);
            return Task.FromResult(0);
        }

        /// <summary>
        /// Puts the last version back as the current content and drops it from the versions.
        /// </summary>
        public Task RollBack(FlowAttachment flowAttachment)
        {
            // Takes the highest stored version. With no versions, no row matches and the
            // attachment is left as it was.
            Execute("UPDATE flow_attachment a SET content = v.content, content_size = v.content_size, version = v.version FROM flow_attachment_version v " +
                "WHERE a.id = @id AND v.attachment_id = a.id AND v.version = (SELECT max(version) FROM flow_attachment_version WHERE attachment_id = @id)", flowAttachment);
            // Must follow the update: the version to drop is found through the number the update
            // just wrote.
            Execute("DELETE FROM flow_attachment_version WHERE attachment_id = @id AND version = (SELECT version FROM flow_attachment WHERE id = @id)", flowAttachment);
            // Reloads Content only; ContentSize on the object is not refreshed.
            return Fill(flowAttachment);
        }

        private object Scalar(string sql, FlowAttachment attachment)
        {
            return Run(c => DataAccessHelper.ExecuteScalar(sql, c, DataAccessHelper.CreateParameter(c, "id", attachment.Id)));
        }

        private void Execute(string sql, FlowAttachment attachment, byte[] content = null)
        {
            Run(c =>
            {
                // @id, @content and @size are bound for every statement, whether it uses them or
                // not. Null content binds as NULL, typed Binary.
                IDbDataParameter contentParameter = DataAccessHelper.CreateParameter(c, "content", (object)content ?? DBNull.Value);
                contentParameter.DbType = DbType.Binary;
                return DataAccessHelper.ExecuteNonQuery(sql, c, DataAccessHelper.CreateParameter(c, "id", attachment.Id), contentParameter,
                    DataAccessHelper.CreateParameter(c, "size", content == null ? 0L : content.LongLength));
            });
        }

        private T Run<T>(Func<DataAccessContext, T> command)
        {
            if (context != null)
                return command(context);
            using (var own = new DataAccessContext())
                return command(own);
        }
    }
}
