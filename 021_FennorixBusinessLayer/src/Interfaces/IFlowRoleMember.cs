using System;

namespace Fennorix.BusinessLayer.Interfaces
{
    /// <summary>
    /// A member of a flow role: a user, or a group of users.
    /// </summary>
    public interface IFlowRoleMember
    {
        Guid Id { get; set; }
    }
}
