namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A JSON reply that says why a second-factor code was refused.
    /// </summary>
    public class JsonResultWith2FAErrorViewModel : JsonResultViewModel
    {
        public ValidationError ValidationError { get; set; }
    }
}
