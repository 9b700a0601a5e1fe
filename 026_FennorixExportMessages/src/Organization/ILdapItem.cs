namespace Fennorix.Export.Messages.Organization
{
    /// <summary>
    /// An entry of a directory tree: its name and its LDAP path.
    /// </summary>
    public interface ILdapItem
    {
        string Name { get; set; }
        string LdapPath { get; set; }
    }
}
