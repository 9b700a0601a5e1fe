using System;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    /// <summary>
    /// A message about one physical file.
    /// </summary>
    public interface IPhysicalFileMessage
    {
        Guid FileId { get; }
    }
}
