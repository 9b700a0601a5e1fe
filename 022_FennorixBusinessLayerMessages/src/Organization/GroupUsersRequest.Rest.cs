using System;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    public partial class GroupUsersRequest
    {
        /// <summary>
        /// This is a partial part; the [Serializable] on the other declaration covers these
        /// properties too.
        /// </summary>
        public bool ExcludeSubNodeMembers { get; set; }

        public Guid NodeId { get; set; }
    }
}
