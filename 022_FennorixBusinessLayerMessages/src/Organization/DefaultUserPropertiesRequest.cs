using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// The security roles every new user of the tenant is given.
    /// </summary>
    [Serializable]
    public class DefaultUserPropertiesRequest
    {
        public List<Guid> SecurityRoles { get; set; }
    }
}
