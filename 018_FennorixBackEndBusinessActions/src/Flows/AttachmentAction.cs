using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.Common;
using Fennorix.Common.Configuration;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Flows.FlowAttachmentDataAdapters;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Flows
{
    /// <summary>
    /// The attachments of the flows: upload, download, check-out and check-in with versions,
    /// properties, deletion.
    /// </summary>
    public partial class AttachmentAction : FlowActionBase
    {
        public AttachmentAction()
        {
        }

        public AttachmentAction(Guid actionId) : base(actionId)
        {
        }

        /// <summary>
        /// The custom attachment properties of the system configuration (CustomAttachmentProperties/Property, key and text).
        /// </summary>
        public List<CustomPropertyMessage> GetAttachmentPropertiesConfiguration(VoidRequest req)
        {
            XmlNode section = FennorixSystemConfiguration.Instance.GetSectionSingleNode("CustomAttachmentProperties");
            var properties = new List<CustomPropertyMessage>();
            // With no such section the list is empty.
            if (section == null)
                return properties;
            foreach (XmlNode node in section.SelectNodes("Property"))
                properties.Add(new CustomPropertyMessage { Key = XmlHelper.GetAttributeValue(node, "key"), Text = XmlHelper.GetAttributeValue(node, "text") });
            return properties;
        }

        public Task<AttachmentResponse> DownloadAttachmentAsync(AttachmentRequest req)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                var adapter = DataAdapterFactory.Instance.GetFlowAttachmentDataAdapter(TenantId);
                FlowAttachment attachment = Find(req, adapter, context);
                // A version of 0 or less, or the current one, loads the current content; any other
                // version is read from the stored versions.
                byte[] content = req.AttachVersion > 0 && req.AttachVersion != attachment.AttachVersion
                    ? adapter.GetVersionContent(attachment, req.AttachVersion, context)
                    : LoadContent(adapter, attachment, context);
                // The response also carries the attachment's version list.
                return Task.FromResult(ToResponse(attachment, content, adapter, context));
            }
        }

        public AttachmentResponse DownloadCheckOutAttachment(AttachmentRequest req)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                var adapter = DataAdapterFactory.Instance.GetFlowAttachmentDataAdapter(TenantId);
                FlowAttachment attachment = Find(req, adapter, context);
                // Answers the checked-out content, not the attachment's own content.
                adapter.FillCheckOutContent(attachment, context);
                return ToResponse(attachment, attachment.CheckoutContent, adapter, context);
            }
        }

        /// <summary>
        /// Replaces the content of an attachment the user has checked out, or adds it when the
        /// flow has none of that id.
        /// </summary>
        public async Task<VoidResponse> UploadAttachmentAsync(AttachmentMessage req)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                var adapter = DataAdapterFactory.Instance.GetFlowAttachmentDataAdapter(TenantId);
                var flow = new Flow { Id = req.FlowId };
                adapter.FillFlowAttachments(flow, context);
                // An id the flow does not have adds a new attachment through
                // UploadNewAttachmentAsync, which opens its own context and requires an Active
                // flow.
                FlowAttachment attachment = flow.Attachments.Find(a => a.Id == req.AttachId);
                if (attachment == null)
                {
                    await UploadNewAttachmentAsync(req);
                    return new VoidResponse();
                }
                // Only the user who checked the attachment out may upload; an attachment not
                // checked out refuses too.
                if (attachment.CheckedOutBy == null || attachment.CheckedOutBy.Id != UserId)
                    throw new FunctionalException(Resources.FlowOrFlowStepDoesNotExist);
                // Goes to the checked-out content; the attachment's own content is untouched by
                // this call.
                attachment.CheckoutContent = req.Content;
                adapter.UpdateCheckOut(attachment, context);
            }
            return new VoidResponse();
        }

        public Task<AttachmentMessageBase> UploadNewAttachmentAsync(AttachmentMessage req)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                var flow = new Flow { Id = req.FlowId };
                DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId).Fill(flow, context);
                if (flow.Status != FlowStatus.Active)
                    throw new FunctionalException(Resources.InvalidFlowStatus);
                // The id comes from the request; null content is stored as an empty array.
                var attachment = new FlowAttachment { Id = req.AttachId, Flow = flow, Name = req.Name, Content = req.Content ?? new byte[0] };
                DataAdapterFactory.Instance.GetFlowAttachmentDataAdapter(TenantId).Insert(attachment, UserId, context);
                // AttachVersion is read after Insert, so it is whatever Insert left on the object.
                return Task.FromResult(new AttachmentMessageBase { AttachId = attachment.Id, Name = attachment.Name, AttachVersion = attachment.AttachVersion, CreatedBy = UserId, Status = ItemStatus.New });
            }
        }

        public AttachmentMessageBase CheckOutAttachment(AttachmentRequest req)
        {
            return Change(req, (adapter, attachment, context) =>
            {
                // Any existing check-out refuses, even one by the same user.
                if (attachment.CheckedOutBy != null)
                    throw new FunctionalException(Resources.FlowOrFlowStepDoesNotExist);
                adapter.CheckOut(attachment, UserId, context);
            });
        }

        public AttachmentMessageBase CheckInAttachment(AttachmentRequest req)
        {
            return Change(req, (adapter, attachment, context) =>
            {
                RequireCheckedOutByUser(attachment);
                adapter.CheckIn(attachment, UserId, context);
            });
        }

        public AttachmentMessageBase UndoCheckOutAttachment(AttachmentRequest req)
        {
            return Change(req, (adapter, attachment, context) =>
            {
                RequireCheckedOutByUser(attachment);
                adapter.UndoCheckOut(attachment, context);
            });
        }

        public VoidResponse DeleteAttachment(AttachmentRequest req)
        {
            Change(req, (adapter, attachment, context) => adapter.Drop(attachment, context));
            return new VoidResponse();
        }

        public VoidResponse SaveAttachmentProperties(AttachmentMessage req)
        {
            Change(new AttachmentRequest { FlowId = req.FlowId, AttachId = req.AttachId }, (adapter, attachment, context) =>
            {
                // A null or empty name keeps the current one; only the name is changed here.
                attachment.Name = string.IsNullOrEmpty(req.Name) ? attachment.Name : req.Name;
                adapter.UpdateProperties(attachment, context);
            });
            return new VoidResponse();
        }

        /// <summary>
        /// The attachment as its lists show it: with its stored size, the author of its first version
        /// (CreatedBy) and of the current one (ModifiedBy) and the current version's date; the
        /// authors' names where a lookup of members' names is given.
        /// </summary>
        internal static AttachmentMessageBase ToMessage(FlowAttachment attachment, List<FlowAttachmentVersion> versions, Func<Guid, string> nameOf = null)
        {
            // This is the author the attachment itself records, or Guid.Empty when it records
            // none.
            Guid modifiedBy = attachment.CreatedBy == null ? Guid.Empty : attachment.CreatedBy.Id;
            // The first version is the one with Id 1. With no such version (Change passes an empty
            // list), createdBy falls back to modifiedBy, so both are equal.
            Guid createdBy = versions.Where(v => v.Id == 1).Select(v => v.CreatedBy.Id).DefaultIfEmpty(modifiedBy).First();
            // An AttachmentResponse is built even though the return type is the base, so that
            // ToResponse can cast it back.
            return new AttachmentResponse
            {
                Size = attachment.ContentSize,
                Created = attachment.Created,
                CreatedBy = createdBy,
                ModifiedBy = modifiedBy,
                CreatedByName = createdBy == Guid.Empty || nameOf == null ? null : nameOf(createdBy),
                ModifiedByName = modifiedBy == Guid.Empty || nameOf == null ? null : nameOf(modifiedBy),
                AttachId = attachment.Id,
                FlowId = attachment.Flow.Id,
                Name = attachment.Name,
                Description = attachment.Description,
                AttachVersion = attachment.AttachVersion,
                CheckedOutBy = attachment.CheckedOutBy == null ? (Guid?)null : attachment.CheckedOutBy.Id,
                Versions = versions.Select(v => v.Id).ToList(),
                Status = ItemStatus.Unmodified
            };
        }

        /// <summary>
        /// Finds the attachment, applies the change, reads it again and answers it without versions
        /// or names.
        /// </summary>
        private AttachmentMessageBase Change(AttachmentRequest req, Action<FlowAttachmentDataAdapter, FlowAttachment, DataAccessContext> change)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                var adapter = DataAdapterFactory.Instance.GetFlowAttachmentDataAdapter(TenantId);
                FlowAttachment attachment = Find(req, adapter, context);
                change(adapter, attachment, context);
                adapter.Fill(attachment, context);
                return ToMessage(attachment, new List<FlowAttachmentVersion>());
            }
        }

        private void RequireCheckedOutByUser(FlowAttachment attachment)
        {
            if (attachment.CheckedOutBy == null || attachment.CheckedOutBy.Id != UserId)
                throw new FunctionalException(Resources.FlowOrFlowStepDoesNotExist);
        }

        private static FlowAttachment Find(AttachmentRequest req, FlowAttachmentDataAdapter adapter, DataAccessContext context)
        {
            var flow = new Flow { Id = req.FlowId };
            adapter.FillFlowAttachments(flow, context);
            // A non-empty id takes precedence; with an empty id the attachment is looked up by
            // name.
            FlowAttachment attachment = req.AttachId != Guid.Empty ? flow.Attachments.Find(a => a.Id == req.AttachId) : flow.FindAttachment(req.Name);
            if (attachment == null)
                throw new ObjectNotFoundException(req.AttachId != Guid.Empty ? req.AttachId.ToString() : req.Name);
            return attachment;
        }

        private static byte[] LoadContent(FlowAttachmentDataAdapter adapter, FlowAttachment attachment, DataAccessContext context)
        {
            // Blocks on the asynchronous fill so that the callers stay synchronous.
            adapter.FillContentAsync(attachment, context).GetAwaiter().GetResult();
            return attachment.Content;
        }

        private static AttachmentResponse ToResponse(FlowAttachment attachment, byte[] content, FlowAttachmentDataAdapter adapter, DataAccessContext context)
        {
            var response = (AttachmentResponse)ToMessage(attachment, adapter.GetVersions(attachment, context));
            response.Content = content;
            return response;
        }
    }
}
