using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowAttachmentDataAdapters
{
    /// <summary>
    /// The attachments of a flow, their content and their versions, stored in the database
    /// (flow_attachment holds the current version and any checked-out content,
    /// flow_attachment_version the earlier ones).
    /// </summary>
    public class FlowAttachmentDataAdapter : GenericDataAdapter<FlowAttachment>
    {
        private const string Columns = "id, name, description, version, content_size, checked_out_by, created";

        protected override void FillImplementation(FlowAttachment persistibleObject, DataAccessContext context)
        {
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT " + Columns + ", flow_id FROM flow_attachment WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id)))
            {
                if (!reader.Read())
                    throw new Qframework.Common.Exceptions.ObjectNotFoundException(persistibleObject.Id.ToString());
                ReadAttachment(reader, persistibleObject);
                if (persistibleObject.Flow == null)
                    persistibleObject.Flow = new Flow { Id = reader.GetGuid(7) };
            }
        }

        protected override void DropImplementation(FlowAttachment persistibleObject, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM flow_attachment WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id));
        }

        /// <summary>
        /// Loads the flow's attachments onto the flow object, without their content.
        /// </summary>
        public virtual void FillFlowAttachments(Flow flow, DataAccessContext context)
        {
            flow.Attachments.Clear();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT " + Columns + " FROM flow_attachment WHERE flow_id = @flow ORDER BY created, name", context,
                DataAccessHelper.CreateParameter(context, "flow", flow.Id)))
            {
                while (reader.Read())
                {
                    var attachment = new FlowAttachment { Flow = flow };
                    ReadAttachment(reader, attachment);
                    flow.Attachments.Add(attachment);
                }
            }
        }

        public virtual Task FillContentAsync(FlowAttachment attachment, DataAccessContext context)
        {
            attachment.Content = (byte[])DataAccessHelper.ExecuteScalar("SELECT content FROM flow_attachment WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "id", attachment.Id));
            return Task.FromResult(0);
        }

        /// <summary>
        /// Loads the attachment's content and its checked-out content.
        /// </summary>
        public virtual void FillAll(FlowAttachment attachment, DataAccessContext context)
        {
            FillContentAsync(attachment, context).GetAwaiter().GetResult();
            FillCheckOutContent(attachment, context);
        }

        public virtual void FillCheckOutContent(FlowAttachment attachment, DataAccessContext context)
        {
            object content = DataAccessHelper.ExecuteScalar("SELECT checkout_content FROM flow_attachment WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "id", attachment.Id));
            attachment.CheckoutContent = content as byte[];
            attachment.CheckoutContentSize = attachment.CheckoutContent == null ? 0 : attachment.CheckoutContent.Length;
        }

        public virtual void Insert(FlowAttachment attachment, Guid userId, DataAccessContext context)
        {
            if (attachment.Id == Guid.Empty)
                attachment.Id = Guid.NewGuid();
            attachment.AttachVersion = 1;
            attachment.ContentSize = attachment.Content == null ? 0 : attachment.Content.Length;
            DataAccessHelper.ExecuteNonQuery("INSERT INTO flow_attachment (id, flow_id, name, description, version, content, content_size, created_by, created) " +
                "VALUES (@id, @flow, @name, @description, 1, @content, @size, @user, now())", context,
                DataAccessHelper.CreateParameter(context, "id", attachment.Id),
                DataAccessHelper.CreateParameter(context, "flow", attachment.Flow.Id),
                DataAccessHelper.CreateParameter(context, "name", attachment.Name),
                DataAccessHelper.CreateParameter(context, "description", (object)attachment.Description ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "content", (object)attachment.Content ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "size", attachment.ContentSize),
                DataAccessHelper.CreateParameter(context, "user", userId));
        }

        /// <summary>
        /// Marks the attachment as checked out by the user; its working copy starts as the current
        /// content.
        /// </summary>
        public virtual void CheckOut(FlowAttachment attachment, Guid userId, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("UPDATE flow_attachment SET checked_out_by = @user, checkout_content = content WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "user", userId),
                DataAccessHelper.CreateParameter(context, "id", attachment.Id));
        }

        public virtual void UpdateCheckOut(FlowAttachment attachment, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("UPDATE flow_attachment SET checkout_content = @content WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "content", (object)attachment.CheckoutContent ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "id", attachment.Id));
        }

        /// <summary>
        /// Keeps the current content as a version and makes the checked-out copy the current one.
        /// </summary>
        public virtual void CheckIn(FlowAttachment attachment, Guid userId, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("INSERT INTO flow_attachment_version (attachment_id, version, content, content_size, created_by, created) " +
                "SELECT id, version, content, content_size, created_by, created FROM flow_attachment WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "id", attachment.Id));
            DataAccessHelper.ExecuteNonQuery("UPDATE flow_attachment SET content = checkout_content, content_size = coalesce(length(checkout_content), 0), " +
                "checkout_content = NULL, checked_out_by = NULL, version = version + 1, created_by = @user, created = now() WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "user", userId),
                DataAccessHelper.CreateParameter(context, "id", attachment.Id));
        }

        public virtual void UndoCheckOut(FlowAttachment attachment, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("UPDATE flow_attachment SET checkout_content = NULL, checked_out_by = NULL WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "id", attachment.Id));
        }

        public virtual void UpdateProperties(FlowAttachment attachment, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("UPDATE flow_attachment SET name = @name, description = @description WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "name", attachment.Name),
                DataAccessHelper.CreateParameter(context, "description", (object)attachment.Description ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "id", attachment.Id));
        }

        public virtual List<FlowAttachmentVersion> GetVersions(FlowAttachment attachment, DataAccessContext context)
        {
            var versions = new List<FlowAttachmentVersion>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT version, created, created_by FROM flow_attachment_version WHERE attachment_id = @id ORDER BY version", context,
                DataAccessHelper.CreateParameter(context, "id", attachment.Id)))
            {
                while (reader.Read())
                {
                    var version = new FlowAttachmentVersion { Created = reader.GetDateTime(1), CreatedBy = new User(reader.GetGuid(2)) };
                    typeof(FlowAttachmentVersion).GetMethod("SetId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(version, new object[] { reader.GetInt32(0) });
                    versions.Add(version);
                }
            }
            return versions;
        }

        public virtual byte[] GetVersionContent(FlowAttachment attachment, int version, DataAccessContext context)
        {
            return DataAccessHelper.ExecuteScalar("SELECT content FROM flow_attachment_version WHERE attachment_id = @id AND version = @version", context,
                DataAccessHelper.CreateParameter(context, "id", attachment.Id),
                DataAccessHelper.CreateParameter(context, "version", version)) as byte[];
        }

        private static void ReadAttachment(IDataReader reader, FlowAttachment attachment)
        {
            attachment.Id = reader.GetGuid(0);
            attachment.Name = reader.GetString(1);
            attachment.Description = reader.IsDBNull(2) ? null : reader.GetString(2);
            attachment.AttachVersion = reader.GetInt32(3);
            attachment.ContentSize = reader.GetInt64(4);
            attachment.CheckedOutBy = reader.IsDBNull(5) ? null : new User(reader.GetGuid(5));
            attachment.Created = reader.GetDateTime(6);
        }
    }
}
