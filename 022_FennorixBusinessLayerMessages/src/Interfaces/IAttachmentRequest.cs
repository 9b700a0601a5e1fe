using System;

namespace Fennorix.BusinessLayer.Messages.Interfaces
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
