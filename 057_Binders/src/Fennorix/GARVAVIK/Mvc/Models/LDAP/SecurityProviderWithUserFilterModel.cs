using Fennorix.BusinessLayer.Models.Security;

namespace Fennorix.GARVAVIK.Mvc.Models.LDAP
{
    /// <summary>
    /// A security provider with the directory entry whose users are asked for and how.
    /// </summary>
    public class SecurityProviderWithUserFilterModel : SecurityProviderModel
    {
        public string Path { get; set; }

        public bool IsGroup { get; set; }

        public bool SearchRecursive { get; set; }

        public bool RetrieveOnlyMailUsers { get; set; }
    }
}
