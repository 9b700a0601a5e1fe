namespace Welsato.Steps.RunTime
{
    /// <summary>
    /// The external service of the Welsato steps, the operations they call on it, and the
    /// connectors they leave through.
    /// </summary>
    internal static class Constants
    {
        public const string ExternalServiceConfigurationPath = "Welsato";

        public const string DossierActionNew = "NewDossier";

        public const string DossierActionNewFromFlowId = "NewDossierFromFlowId";

        public const string DossierActionGetIdByFlowId = "GetDossierIdByFlowId";

        public const string DossierActionSave = "SaveDossier";

        public const string ConnectedToDefaultStepConnectionName = "_Default";

        public const string ConnectedToErrorStepConnectionName = "_Error";
    }
}
