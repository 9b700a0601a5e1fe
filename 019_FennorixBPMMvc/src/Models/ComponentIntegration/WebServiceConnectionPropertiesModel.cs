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

        public string DecryptedPassword => Password;
    }
}
