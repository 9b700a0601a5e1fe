/*
 * Loads, versions and edits flow attachments in storage, extending the base IDataAdapter for
 * FlowAttachment. The Fill methods return void and populate a Flow or FlowAttachment in place.
 * Their When variant takes a point in time, and the history variants read earlier states.
 * Checkout, undo and check-in form the editing cycle for one attachment. Several content-moving
 * operations return Task and must be awaited.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common.DataLayer;
using System.Threading.Tasks;
using Fennorix.DataLayer.Storage;

namespace Fennorix.DataLayer.Flows.FlowAttachmentDataAdapters
{
    public interface IFlowAttachmentDataAdapter : IDataAdapter<FlowAttachment>
    {
        void FillAttachments(Flow flow, DataAccessContext context);

        Task UpdateAttachmentsAsync(Flow flow, DataAccessContext context);
        
        Task UpdateAttachmentsAsync(Flow flow, FlowStep flowStep, DataAccessContext context);

        void FillFromHistory(FlowAttachment attachment, DataAccessContext context);

        void FillAttachmentsWhen(Flow flow, DateTime dateTime, DataAccessContext context);

        Task FillContentAsync(FlowAttachment attachment, DataAccessContext context);

        void FillCheckoutContent(FlowAttachment attachment, DataAccessContext context);

        List<FlowAttachment> GetAttachmentsCreatedByUser(User user, DataAccessContext context);

        List<FlowAttachment> GetAttachmentsModifiedByUser(User user, DataAccessContext context);

        List<FlowAttachment> GetAttachmentsCheckedOutByUser(User user, DataAccessContext context);

        /// <summary>
        /// Checkout pairs with either UndoAttachmentCheckout or the asynchronous CheckInAttachment.
        /// FillCheckoutContent and UpdateCheckoutContent handle the checkout content in between.
        /// </summary>
        void CheckoutAttachment(FlowAttachment attachment, DataAccessContext context);

        void UndoAttachmentCheckout(FlowAttachment attachment, DataAccessContext context);

        Task CheckInAttachment(FlowAttachment attachment, DataAccessContext context);

        bool Exists(Guid flowId, string attachmentName, DataAccessContext context);

        void FillAttachmentHistory(FlowAttachment attachment, DataAccessContext context);

        Task UpdateCheckoutContent(FlowAttachment attachment, DataAccessContext context);

        void UpdateAttachmentProperties(FlowAttachment attachment, DataAccessContext context);

        // Restore attachments from steps previous than the one being reassigned
        Task RestoreOldAttachmentsAsync(Flow flow, DataAccessContext context);
    }
}
