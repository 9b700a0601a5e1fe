using System;
using System.Collections.Generic;
using Qframework.BusinessLayer.Messages.Security;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// The security roles every new user of the tenant is given.
    /// </summary>
    [Serializable]
    public class DefaultUserPropertiesMessage
    {
        public List<SimpleSecurityRoleMessage> SecurityRoles { get; set; }
    }
}
