/*
 * Read-only contract exposing an attachment's Guid identifier and its name.
 */
using System;

namespace Fennorix.BusinessLayer.Messages.Interfaces
{
    public interface IAttachmentBaseRequest
    {
        Guid AttachId { get; }
        string Name { get; }
    }
}
