using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.DataLayer.Storage;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowAttachmentDataAdapters
{
    /// <summary>
    /// The attachments of a flow and their versions (flow_attachment, flow_attachment_version);
    /// their content goes through the tenant's store (StorageFactory).
    /// </summary>
    public partial class FlowAttachmentDataAdapter : GenericDataAdapter<FlowAttachment>, IFlowAttachmentDataAdapter
    {
        /// <summary>
        /// ReadAttachment reads these columns by ordinals 0 to 7. Queries that need flow_id append
        /// it as ordinal 8.
        /// </summary>
        private const string Columns = "id, name, description, version, content_size, checked_out_by, created, created_by";

        public FlowAttachmentDataAdapter()
        {
        }

        public FlowAttachmentDataAdapter(Guid tenantId)
        {
            TenantId = tenantId;
        }

        protected override void FillImplementation(FlowAttachment persistibleObject, DataAccessContext context)
        {
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT " + Columns + ", flow_id FROM flow_attachment WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id)))
            {
                // A missing row throws ObjectNotFoundException carrying the id.
                if (!reader.Read())
                    throw new Qframework.Common.Exceptions.ObjectNotFoundException(persistibleObject.Id.ToString());
                ReadAttachment(reader, persistibleObject);
                // A Flow the caller already set is kept; otherwise a stub carrying only the id is
                // made.
                if (persistibleObject.Flow == null)
                    persistibleObject.Flow = new Flow { Id = reader.GetGuid(8) };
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
            // The list is cleared first so a refill replaces it instead of appending. Rows are
            // ordered by created, then name.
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
            // The content lives in the tenant's store, not in these tables.
            return StorageFactory.GetStorage(TenantId, context).Fill(attachment);
        }

        /// <summary>
        /// Loads the attachment's content and its checked-out content.
        /// </summary>
        public virtual void FillAll(FlowAttachment attachment, DataAccessContext context)
        {
            // Blocks until the content fill completes, then loads the checked-out copy.
            FillContentAsync(attachment, context).GetAwaiter().GetResult();
            FillCheckOutContent(attachment, context);
        }

        public virtual void FillCheckOutContent(FlowAttachment attachment, DataAccessContext context)
        {
            StorageFactory.GetStorage(TenantId, context).FillCheckOut(attachment);
        }

        public virtual void Insert(FlowAttachment attachment, Guid userId, DataAccessContext context)
        {
            // A new attachment always starts at version 1. ContentSize is set on the object from
            // the content's length, or 0 when there is no content.
            if (attachment.Id == Guid.Empty)
                attachment.Id = Guid.NewGuid();
            attachment.AttachVersion = 1;
            attachment.ContentSize = attachment.Content == null ? 0 : attachment.Content.Length;
            // The row is inserted before the store's Add, and the Add's task is waited on here.
            DataAccessHelper.ExecuteNonQuery("INSERT INTO flow_attachment (id, flow_id, name, description, version, created_by, created) " +
                "VALUES (@id, @flow, @name, @description, 1, @user, now())", context,
                DataAccessHelper.CreateParameter(context, "id", attachment.Id),
                DataAccessHelper.CreateParameter(context, "flow", attachment.Flow.Id),
                DataAccessHelper.CreateParameter(context, "name", attachment.Name),
                DataAccessHelper.CreateParameter(context, "description", (object)attachment.Description ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "user", userId));
            StorageFactory.GetStorage(TenantId, context).Add(attachment).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Marks the attachment as checked out by the user; its working copy starts as the current
        /// content.
        /// </summary>
        public virtual void CheckOut(FlowAttachment attachment, Guid userId, DataAccessContext context)
        {
            // checked_out_by is set before the store makes the working copy.
            DataAccessHelper.ExecuteNonQuery("UPDATE flow_attachment SET checked_out_by = @user WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "user", userId),
                DataAccessHelper.CreateParameter(context, "id", attachment.Id));
            StorageFactory.GetStorage(TenantId, context).CheckOut(attachment);
        }

        public virtual void UpdateCheckOut(FlowAttachment attachment, DataAccessContext context)
        {
            StorageFactory.GetStorage(TenantId, context).UpdateCheckOut(attachment).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Keeps the current content as a version and makes the checked-out copy the current one.
        /// </summary>
        public virtual void CheckIn(FlowAttachment attachment, Guid userId, DataAccessContext context)
        {
            // The store's check-in runs first. Then the version goes up by one, and created and
            // created_by become this check-in's, so they describe the current version rather than
            // the first.
            StorageFactory.GetStorage(TenantId, context).CheckIn(attachment);
            DataAccessHelper.ExecuteNonQuery("UPDATE flow_attachment SET checked_out_by = NULL, version = version + 1, created_by = @user, created = now() WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "user", userId),
                DataAccessHelper.CreateParameter(context, "id", attachment.Id));
        }

        public virtual void UndoCheckOut(FlowAttachment attachment, DataAccessContext context)
        {
            // The version and content stay as they were; only the working copy and checked_out_by
            // are cleared.
            StorageFactory.GetStorage(TenantId, context).UndoCheckOut(attachment);
            DataAccessHelper.ExecuteNonQuery("UPDATE flow_attachment SET checked_out_by = NULL WHERE id = @id", context,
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
            // Versions come back in ascending order.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT version, created, created_by FROM flow_attachment_version WHERE attachment_id = @id ORDER BY version", context,
                DataAccessHelper.CreateParameter(context, "id", attachment.Id)))
            {
                while (reader.Read())
                {
                    var version = new FlowAttachmentVersion { Created = reader.GetDateTime(1), CreatedBy = new User(reader.GetGuid(2)) };
                    // The id is set through the non-public SetId method by reflection. If
                    // FlowAttachmentVersion has no such instance method, GetMethod returns null
                    // and the call throws NullReferenceException.
                    typeof(FlowAttachmentVersion).GetMethod("SetId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(version, new object[] { reader.GetInt32(0) });
                    versions.Add(version);
                }
            }
            return versions;
        }

        public virtual byte[] GetVersionContent(FlowAttachment attachment, int version, DataAccessContext context)
        {
            // Returns null when no such version exists or its content is NULL.
            return DataAccessHelper.ExecuteScalar("SELECT content FROM flow_attachment_version WHERE attachment_id = @id AND version = @version", context,
                DataAccessHelper.CreateParameter(context, "id", attachment.Id),
                DataAccessHelper.CreateParameter(context, "version", version)) as byte[];
        }

        public virtual void FillAttachments(Flow flow, DataAccessContext context)
        {
            FillFlowAttachments(flow, context);
        }

        /// <summary>
        /// Stores the flow's attachments that are not stored yet, with their content.
        /// </summary>
        public virtual Task UpdateAttachmentsAsync(Flow flow, DataAccessContext context)
        {
            // Only attachments with an empty id or no stored row are inserted, with one existence
            // query each; stored attachments are never updated. The starter user's id becomes the
            // creator, or Guid.Empty when there is no starter user.
            foreach (FlowAttachment attachment in flow.Attachments.Where(a => a.Id == Guid.Empty || !Exists(a, context)))
            {
                attachment.Flow = flow;
                Insert(attachment, flow.StarterUser == null ? Guid.Empty : flow.StarterUser.Id, context);
            }
            // All the work is done synchronously, so the returned task is already complete.
            return Task.FromResult(0);
        }

        public virtual Task UpdateAttachmentsAsync(Flow flow, FlowStep flowStep, DataAccessContext context)
        {
            // The step is not used.
            return UpdateAttachmentsAsync(flow, context);
        }

        public virtual void FillCheckoutContent(FlowAttachment attachment, DataAccessContext context)
        {
            FillCheckOutContent(attachment, context);
        }

        /// <summary>
        /// The attachments whose first version the user made.
        /// </summary>
        public virtual List<FlowAttachment> GetAttachmentsCreatedByUser(User user, DataAccessContext context)
        {
            // Because check-in overwrites created_by, the first version's author is found either
            // on the row itself at version 1 or on the version-table entry numbered 1.
            return ReadByUser("(a.version = 1 AND a.created_by = @user) OR EXISTS (SELECT 1 FROM flow_attachment_version v WHERE v.attachment_id = a.id AND v.version = 1 AND v.created_by = @user)", user, context);
        }

        /// <summary>
        /// The attachments whose current version the user checked in.
        /// </summary>
        public virtual List<FlowAttachment> GetAttachmentsModifiedByUser(User user, DataAccessContext context)
        {
            // A version above 1 means created_by on the row is the user who checked in the current
            // version.
            return ReadByUser("a.version > 1 AND a.created_by = @user", user, context);
        }

        public virtual List<FlowAttachment> GetAttachmentsCheckedOutByUser(User user, DataAccessContext context)
        {
            return ReadByUser("a.checked_out_by = @user", user, context);
        }

        public virtual void CheckoutAttachment(FlowAttachment attachment, DataAccessContext context)
        {
            // CheckedOutBy must already be set to the user taking the checkout.
            CheckOut(attachment, attachment.CheckedOutBy.Id, context);
        }

        public virtual void UndoAttachmentCheckout(FlowAttachment attachment, DataAccessContext context)
        {
            UndoCheckOut(attachment, context);
        }

        public virtual Task CheckInAttachment(FlowAttachment attachment, DataAccessContext context)
        {
            CheckIn(attachment, attachment.CheckedOutBy.Id, context);
            return Task.FromResult(0);
        }

        public virtual bool Exists(Guid flowId, string attachmentName, DataAccessContext context)
        {
            return Convert.ToInt64(DataAccessHelper.ExecuteScalar("SELECT count(*) FROM flow_attachment WHERE flow_id = @flow AND name = @name", context,
                DataAccessHelper.CreateParameter(context, "flow", flowId),
                DataAccessHelper.CreateParameter(context, "name", attachmentName))) > 0;
        }

        public virtual Task UpdateCheckoutContent(FlowAttachment attachment, DataAccessContext context)
        {
            UpdateCheckOut(attachment, context);
            return Task.FromResult(0);
        }

        public virtual void UpdateAttachmentProperties(FlowAttachment attachment, DataAccessContext context)
        {
            UpdateProperties(attachment, context);
        }

        // A flow's attachments as they stood before are not kept apart from the versions.
        public virtual void FillFromHistory(FlowAttachment attachment, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual void FillAttachmentsWhen(Flow flow, DateTime dateTime, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual void FillAttachmentHistory(FlowAttachment attachment, DataAccessContext context) { throw new NotSupportedException(); }

        /// <summary>
        /// Undoes the pending saves of the flow's attachments.
        /// </summary>
        public virtual async Task RestoreOldAttachmentsAsync(Flow flow, DataAccessContext context)
        {
            // Attachments are restored one after another. The base Restore throws
            // NotSupportedException, so without an override the first attachment ends the loop.
            foreach (FlowAttachment attachment in flow.Attachments)
                await Restore(attachment, context);
        }

        protected virtual Task Restore(FlowAttachment persistibleObject, DataAccessContext context) { throw new NotSupportedException(); }

        private bool Exists(FlowAttachment attachment, DataAccessContext context)
        {
            return Convert.ToInt64(DataAccessHelper.ExecuteScalar("SELECT count(*) FROM flow_attachment WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "id", attachment.Id))) > 0;
        }

        private List<FlowAttachment> ReadByUser(string condition, User user, DataAccessContext context)
        {
            var attachments = new List<FlowAttachment>();
            // The tenant is matched through the flow table. The condition is SQL text supplied by
            // this class and may use @user.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT " + Columns + ", flow_id FROM flow_attachment a " +
                "WHERE a.flow_id IN (SELECT id FROM flow WHERE tenant_id = @tenant) AND (" + condition + ") ORDER BY a.created", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "user", user.Id)))
            {
                while (reader.Read())
                {
                    var attachment = new FlowAttachment { Flow = new Flow { Id = reader.GetGuid(8) } };
                    ReadAttachment(reader, attachment);
                    attachments.Add(attachment);
                }
            }
            return attachments;
        }

        private static void ReadAttachment(IDataReader reader, FlowAttachment attachment)
        {
            // Ordinals follow Columns. Name and content_size must not be NULL, because GetString
            // and GetInt64 throw on DBNull.
            attachment.Id = reader.GetGuid(0);
            attachment.Name = reader.GetString(1);
            attachment.Description = reader.IsDBNull(2) ? null : reader.GetString(2);
            attachment.AttachVersion = reader.GetInt32(3);
            attachment.ContentSize = reader.GetInt64(4);
            attachment.CheckedOutBy = reader.IsDBNull(5) ? null : new User(reader.GetGuid(5));
            attachment.Created = reader.GetDateTime(6);
            attachment.CreatedBy = reader.IsDBNull(7) ? null : new User(reader.GetGuid(7));
        }
    }
}
