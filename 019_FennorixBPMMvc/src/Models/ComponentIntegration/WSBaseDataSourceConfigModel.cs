using System;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// These are the shared web service settings; RestWSDataSourceConfigModel adds the HTTP method,
    /// headers and objects.
    /// </summary>
    [Serializable]
    public class WSBaseDataSourceConfigModel : DataSourceConfigBaseModel
    {
        public string Url { get; set; }

        public bool UseNetworkCredentials { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string Method { get; set; }
    }
}
