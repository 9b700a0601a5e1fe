/*
 * Pairs a success flag with an error message for reporting an outcome.
 */
namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    public class ValidationResult
    {
        public string ErrorMessage { get; set; }
        public bool Success { get; set; }
    }
}
