using System;

namespace Fennorix.BusinessLayer.Models.Security
{
    /// <summary>
    /// A user, group or organization node as a security member.
    /// </summary>
    public class SecurityMemberModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsGroup { get; set; }

        public bool IsNode { get; set; }
    }
}
