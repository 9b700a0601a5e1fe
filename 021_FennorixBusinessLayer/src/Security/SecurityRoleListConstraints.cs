namespace Fennorix.BusinessLayer.Security
{
    /// <summary>
    /// Which roles are listed: with the disabled and the system ones or not, of one type, by a part
    /// of their name.
    /// </summary>
    public class SecurityRoleListConstraints
    {
        public bool IncludeDisabled { get; set; }

        public bool IncludeSystemRoles { get; set; }

        public Qframework.Common.SecurityRoleType? RoleType { get; set; }

        public string NameFilter { get; set; }
    }
}
