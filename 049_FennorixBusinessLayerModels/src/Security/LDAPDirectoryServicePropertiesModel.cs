using Qframework.Common;

namespace Fennorix.BusinessLayer.Models.Security
{
    /// <summary>
    /// An LDAP directory's settings: how to bind and which classes and attributes hold its users,
    /// units and groups.
    /// </summary>
    public class LDAPDirectoryServicePropertiesModel : DirectoryServicePropertiesModel
    {
        public LDAPDirectoryServicePropertiesModel()
        {
            // A new model starts as Ldap. Reading from JSON keeps the type given there, which may
            // be LDAP.
            DirectoryServiceType = DirectoryServicesType.Ldap;
        }

        public LdapAuthenticationType AuthenticationType { get; set; }

        public string ServerPort { get; set; }

        public string BaseDistinguishedName { get; set; }

        public string UserLoginNameAttribute { get; set; }

        public string UserNameAttribute { get; set; }

        public string UserDescriptionAttribute { get; set; }

        public string UserObjectClass { get; set; }

        public string UserEmailAttribute { get; set; }

        public string UserEnabledAttribute { get; set; }

        public string OrganizationalUnitObjectClass { get; set; }

        public string OrganizationalUnitNameAttribute { get; set; }

        public string GroupObjectClass { get; set; }

        public string GroupNameAttribute { get; set; }

        public string GroupMemberAttribute { get; set; }
    }
}
