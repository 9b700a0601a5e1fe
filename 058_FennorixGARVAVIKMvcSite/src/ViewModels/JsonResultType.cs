/*
 * Lists the two outcomes of a JSON reply; Error is 0, so it is the default value.
 */
namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    public enum JsonResultType
    {
        Error,
        OK
    }
}
