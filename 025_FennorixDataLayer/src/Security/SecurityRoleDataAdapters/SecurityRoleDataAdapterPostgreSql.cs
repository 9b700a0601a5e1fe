namespace Fennorix.DataLayer.Security.SecurityRoleDataAdapters
{
    /// <summary>
    /// The security role adapter of a PostgreSQL database: the base's portable SQL serves it as it is.
    /// </summary>
    public class SecurityRoleDataAdapterPostgreSql : SecurityRoleDataAdapter
    {
    }
}
