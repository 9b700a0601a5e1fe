using System;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    /// <summary>
    /// A message that works in a procedure template.
    /// </summary>
    public interface IProcedureBaseMessage
    {
        Guid TemplateId { get; }
    }
}
