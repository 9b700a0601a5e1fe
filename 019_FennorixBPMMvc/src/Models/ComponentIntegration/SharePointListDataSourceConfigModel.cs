using System;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// A SharePoint list source, found by its site URL and list id.
    /// </summary>
    [Serializable]
    public class SharePointListDataSourceConfigModel : DataSourceConfigBaseModel
    {
        public string SiteUrl { get; set; }

        public bool UseNetworkCredentials { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public Guid ListId { get; set; }
    }
}
