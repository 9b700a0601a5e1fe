using Fennorix.BusinessLayer.Models.Security;

namespace Fennorix.GARVAVIK.Mvc.Models.LDAP
{
    /// <summary>
    /// A security provider with the directory unit whose children are asked for and its tree node.
    /// </summary>
    public class SecurityProviderWithParentModel : SecurityProviderModel
    {
        public string OuPath { get; set; }

        public string ParentId { get; set; }
    }
}
