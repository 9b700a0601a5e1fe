/*
 * Pairs a security role with the access level granted to it on a package item; the property is
 * named SecurityRole while its backing field is _role.
 */
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common;
using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class PackageItemPermissionMessage
    {
        private SimpleSecurityRoleMessage _role;
        private AccessLevel _permission;

        public SimpleSecurityRoleMessage SecurityRole { get => _role; set => _role = value; }
        public AccessLevel Permission { get => _permission; set => _permission = value; }
    }
}
