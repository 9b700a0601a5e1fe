using System;

namespace Welsato.BusinessLayer.Messages.Actuations
{
    /// <summary>
    /// What identifies an attachment, read alike from attachment requests and attachment messages.
    /// </summary>
    public interface IAttachmentRequest
    {
        Guid AttachId { get; }

        string Name { get; }
    }
}
