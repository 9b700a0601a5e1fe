namespace Fennorix.BusinessLayer.Security
{
    /// <summary>
    /// A change of a role's operations on an organization node.
    /// </summary>
    public class OrganizationNodePermissionHistory : PermissionHistory
    {
    }
}
