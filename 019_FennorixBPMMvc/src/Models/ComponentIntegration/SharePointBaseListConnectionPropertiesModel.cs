using System;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// A SharePoint list connection parameter: site, credentials and list.
    /// </summary>
    [Serializable]
    public class SharePointBaseListConnectionPropertiesModel : ConnectionPropertiesBaseModel
    {
        public string SiteUrl { get; set; }

        public bool UseNetworkCredentials { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public Guid ListId { get; set; }

        public string DecryptedPassword => Password;
    }
}
