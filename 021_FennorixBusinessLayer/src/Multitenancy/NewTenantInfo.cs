using System;

namespace Fennorix.BusinessLayer.Multitenancy
{
    /// <summary>
    /// What a new tenant starts with: its organization's name and its administrator.
    /// </summary>
    public class NewTenantInfo
    {
        public Guid TenantId { get; set; }

        public string OrganizationName { get; set; }

        public string AdminUserName { get; set; }

        public string AdminLoginName { get; set; }

        public string AdminEmail { get; set; }
    }
}
