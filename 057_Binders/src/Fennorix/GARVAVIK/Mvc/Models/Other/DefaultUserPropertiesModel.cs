using System;
using System.Collections.Generic;
using Qframework.Web.Mvc.Models;

namespace Fennorix.GARVAVIK.Mvc.Models.Other
{
    /// <summary>
    /// What a new user of the tenant gets: the security roles he is made a member of.
    /// </summary>
    public class DefaultUserPropertiesModel
    {
        public List<Guid> SecurityRoles { get; set; } = new List<Guid>();

        /// <summary>
        /// The tenant's enabled roles, system roles too, that the default ones are chosen from.
        /// </summary>
        public List<SecurityRoleModel> Roles { get; set; } = new List<SecurityRoleModel>();
    }
}
