using System;
using System.Configuration;

namespace Qframework.Common.Multitenancy
{
    /// <summary>
    /// The tenant used when a request names none: the DefaultTenantId app setting, else the
    /// default tenant a fresh install creates (db/postgresql/seed.sql).
    /// </summary>
    public static class TenantConfig
    {
        public const string DefaultTenantIdSetting = "DefaultTenantId";
        private static readonly Guid InstalledDefaultTenantId = new Guid("8f1c2d3e-0000-4000-8000-000000000001");

        public static Guid DefaultTenantId
        {
            get
            {
                return Guid.TryParse(ConfigurationManager.AppSettings[DefaultTenantIdSetting], out var tenantId) ? tenantId : InstalledDefaultTenantId;
            }
        }
    }
}
