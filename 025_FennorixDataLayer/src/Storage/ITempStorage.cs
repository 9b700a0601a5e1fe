using Fennorix.BusinessLayer.Flows;
using System;
using System.Threading.Tasks;

namespace Fennorix.DataLayer.Storage
{
    /// <summary>
    /// Storage for temp attachments.
    /// </summary>
    public interface ITempStorage
    {        
        /// <summary>
        /// Gets temp attachment content.
        /// </summary>
        /// <param name="attachmentId">Attachment id.</param>
        /// <param name="userId">User executing this operation.</param>
        Task<byte[]> GetTempAttachmentContentAsync(Guid attachmentId, Guid userId);

        /// <summary>
        /// Deletes temp attachment.
        /// </summary>
        /// <param name="attachmentId">Attachment id.</param>
        /// <param name="userId">User executing this operation.</param>
        Task DeleteTempAttachmentAsync(Guid attachmentId, Guid userId);

        /// <summary>
        /// Uploads temp attachment.
        /// </summary>
        /// <param name="attachment">The attachment.</param>
        /// <param name="userId">User executing this operation.</param>
        Task UploadTempAttachmentAsync(FlowAttachment attachment, Guid userId);
    }
}
