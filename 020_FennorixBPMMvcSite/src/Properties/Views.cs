namespace Fennorix.BPM.Mvc.Site.Properties
{
    /// <summary>
    /// The partial views of the component integration chooser.
    /// </summary>
    public static class Views
    {
        public static class IntegrationsChooser
        {
            public const string GetOperationParameters = "~/Views/IntegrationsChooser/GetOperationParameters.cshtml";
        }
    }
}
