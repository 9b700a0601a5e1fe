/*
 * Extends the base attachment contract with template and version Guids.
 */
using System;

namespace Fennorix.BusinessLayer.Messages.Interfaces
{
    public interface ITempAttachmentRequest : IAttachmentBaseRequest
    {
        Guid TemplateId { get; }
        Guid VersionId { get; }
    }
}
