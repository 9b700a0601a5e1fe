namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    /// <summary>
    /// The code generated for the mapped component methods.
    /// </summary>
    public class IntegrationCodeResultViewModel
    {
        public string Code { get; set; }

        public string Message { get; set; }
    }
}
