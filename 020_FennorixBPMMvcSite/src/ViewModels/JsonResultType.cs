/*
 * Distinguishes an error outcome from a successful one in a JSON response.
 */
namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    public enum JsonResultType
    {
        Error, OK
    }
}
