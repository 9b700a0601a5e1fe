namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// The design views of the integration components (their descriptors' DesignViewName).
    /// </summary>
    public enum IntegrationChooser
    {
        DatabaseIntegration,
        SharePointIntegration,
        WebServiceIntegration,
        RestWebServiceIntegration,
        SharePointOnlineIntegration
    }
}
