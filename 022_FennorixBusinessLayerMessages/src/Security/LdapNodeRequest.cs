using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// An entry of a security provider's directory to explore: its path, and for its users whether
    /// it is a group, whether sub-units are searched and whether only users with mail are wanted.
    /// </summary>
    [Serializable]
    public class LdapNodeRequest : BaseRequestWithSession
    {
        public Guid SecurityProviderId { get; set; }

        public string Path { get; set; }

        public bool IsGroup { get; set; }

        public bool SearchRecursive { get; set; }

        public bool RetrieveOnlyMailUsers { get; set; }
    }
}
