namespace Fennorix.BusinessLayer.Security
{
    /// <summary>
    /// A change of a security role's members.
    /// </summary>
    public class RoleMembershipHistory : PermissionHistory
    {
    }
}
