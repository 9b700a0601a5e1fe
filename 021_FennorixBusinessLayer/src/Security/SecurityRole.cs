using System;

namespace Fennorix.BusinessLayer.Security
{
    /// <summary>
    /// A security role of the tenant.
    /// </summary>
    public class SecurityRole
    {
        public SecurityRole()
        {
        }

        public SecurityRole(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
