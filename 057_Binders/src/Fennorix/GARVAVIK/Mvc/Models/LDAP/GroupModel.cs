namespace Fennorix.GARVAVIK.Mvc.Models.LDAP
{
    /// <summary>
    /// A directory group.
    /// </summary>
    public class GroupModel : LdapItemModel
    {
    }
}
