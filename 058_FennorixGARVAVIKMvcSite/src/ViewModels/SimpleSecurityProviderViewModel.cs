using System;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    /// <summary>
    /// A security provider picked in the providers' list.
    /// </summary>
    public class SimpleSecurityProviderViewModel
    {
        public Guid SecurityProviderId { get; set; }

        public string Name { get; set; }
    }
}
