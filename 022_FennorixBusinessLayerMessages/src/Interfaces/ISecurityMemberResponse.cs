using System;

namespace Fennorix.BusinessLayer.Messages.Interfaces
{
    /// <summary>
    /// A security member (user, group or node) as the organization returns it.
    /// </summary>
    public interface ISecurityMemberResponse
    {
        Guid Id { get; }
        string Name { get; }
        string Description { get; }
    }
}
