using System;

namespace Fennorix.BusinessLayer.Security
{
    /// <summary>
    /// A user, group or node that roles take as a member (its fuller model comes with the
    /// organization area).
    /// </summary>
    public class SecurityMember
    {
        public Guid Id { get; set; }
    }
}
