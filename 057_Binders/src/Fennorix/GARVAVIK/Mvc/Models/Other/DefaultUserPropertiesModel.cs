using System;
using System.Collections.Generic;

namespace Fennorix.GARVAVIK.Mvc.Models.Other
{
    /// <summary>
    /// What a new user of the tenant gets: the security roles he is made a member of.
    /// </summary>
    public class DefaultUserPropertiesModel
    {
        public List<Guid> SecurityRoles { get; set; } = new List<Guid>();
    }
}
