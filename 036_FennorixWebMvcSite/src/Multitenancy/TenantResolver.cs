namespace Qframework.WebStandard.Authentication.Multitenancy
{
    /// <summary>
    /// How the site tells tenants apart: by the base path of the request's URL, or by the session
    /// (Fennorix.Mvc's TenantResolver reads the system parameter).
    /// </summary>
    public class TenantResolver
    {
        public static TenantResolver Instance { get; } = new TenantResolver();

        public bool AreTenantsIdentifiedByBasePathUrl()
        {
            return Fennorix.Mvc.Multitenancy.TenantResolver.IdentifyTenantsByBasePathUrl;
        }
    }
}
