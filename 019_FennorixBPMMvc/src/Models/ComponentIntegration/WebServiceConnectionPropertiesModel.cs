using System;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// A web service connection parameter: its URL and credentials.
    /// </summary>
    [Serializable]
    public class WebServiceConnectionPropertiesModel : ConnectionPropertiesBaseModel
    {
        public string Url { get; set; }

        public bool UseNetworkCredentials { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string DecryptedPassword => Password;
    }
}
