namespace Fennorix.GARVAVIK.Mvc.Models.LDAP
{
    /// <summary>
    /// An entry of a security provider's directory: its name and its LDAP path.
    /// </summary>
    public class LdapItemModel
    {
        public string Name { get; set; }

        public string LdapPath { get; set; }
    }
}
