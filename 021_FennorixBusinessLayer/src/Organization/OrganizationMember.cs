using System.Collections.Generic;
using System;
using Fennorix.BusinessLayer.Security;

namespace Fennorix.BusinessLayer.Organization
{
    /// <summary>
    /// A user, group or node as a member of the organization: the groups that hold it and its
    /// security roles.
    /// </summary>
    public class OrganizationMember : SecurityMember
    {
        public List<Guid> Memberships { get; set; } = new List<Guid>();

        public List<Guid> Roles { get; set; } = new List<Guid>();
    }
}
