namespace Fennorix.BusinessLayer.Security
{
    /// <summary>
    /// Which roles are listed: with the disabled and the system ones or not, of one type, by their
    /// name (equal to the filter, or like it), at most Count of them.
    /// </summary>
    public class SecurityRoleListConstraints
    {
        public bool IncludeDisabled { get; set; }

        public bool IncludeSystemRoles { get; set; }

        public Qframework.Common.SecurityRoleType? RoleType { get; set; }

        public string FilterName { get; set; }

        public Qframework.Common.ListFilterOperator? FilterOperator { get; set; }

        public int? Count { get; set; }
    }
}
