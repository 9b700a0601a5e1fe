using System;

namespace Fennorix.BusinessLayer.Interfaces
{
    /// <summary>
    /// A member of a template role.
    /// </summary>
    public interface ITemplateRoleMember
    {
        Guid Id { get; }
    }
}
