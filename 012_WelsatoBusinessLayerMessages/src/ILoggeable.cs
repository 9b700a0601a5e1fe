using System;
using Welsato.Common;

namespace Welsato.BusinessLayer.Messages
{
    /// <summary>
    /// A designer item whose changes are logged: what it is, which section it is filed under, and
    /// whether it is new.
    /// </summary>
    public interface ILoggeable
    {
        Guid Id { get; }

        string Name { get; }

        DesignerItemType ItemType { get; }

        Guid SectionId { get; }

        bool IsNew { get; }
    }
}
