using Fennorix.BusinessLayer.Models.Security;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    /// <summary>
    /// A security provider's settings and the credentials to log on to it with.
    /// </summary>
    public class TestSecurityProviderViewModel
    {
        public SecurityProviderModel SecurityProvider { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
