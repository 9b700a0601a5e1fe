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

        public Guid ListId { get; set; }

        public string DecryptedPassword => Password;
    }
}
