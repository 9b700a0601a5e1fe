using System.Collections.Generic;
using Fennorix.BusinessLayer.Models;
using Fennorix.Common;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// The integration components of the tenant's catalog by kind, and the custom forms' web forms choice.
    /// </summary>
    public partial class BackendActions
    {
        public List<IntegrationComponentDescriptorModel> GetAvailableIntegrationComponents(IntegrationComponentType componentType)
        {
            return SessionManager.Connector.Get<List<IntegrationComponentDescriptorModel>>("GetIntegrationComponentClasses")
                .FindAll(c => c.Properties.ComponentType == componentType);
        }

        /// <summary>
        /// Web forms custom forms are served on premises only.
        /// </summary>
        public bool ShowWebFormsProperties => InstallationManager.Instance.IsOnPremiseInstallation();
    }
}
