using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    [Serializable]
    public partial class GroupUsersRequest : BaseRequestWithSession
    {
        public Guid GroupId { get; set; }

        /// <summary>
        /// Defaults to false, and no constructor assigns it; only the caller sets it.
        /// </summary>
        public bool OnlyEnabled { get; set; }
    }
}
