using System;

namespace Fennorix.GARVAVIK.Mvc.Models.LDAP
{
    /// <summary>
    /// A directory unit, named in the explorer's tree by its id.
    /// </summary>
    public class OrganizationNodeModel : LdapItemModel
    {
        public Guid Id { get; set; } = Guid.NewGuid();
    }
}
