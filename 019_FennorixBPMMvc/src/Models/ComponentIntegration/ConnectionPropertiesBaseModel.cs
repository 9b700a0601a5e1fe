using System;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// Base of a connection parameter's properties (database, web service, SharePoint list).
    /// </summary>
    [Serializable]
    public class ConnectionPropertiesBaseModel : TemplateParameterPropertiesBaseModel
    {
        public bool UseNetworkCredentials { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
