using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A member of a flow role: a user, group or other security member.
    /// </summary>
    public class RoleMemberModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
