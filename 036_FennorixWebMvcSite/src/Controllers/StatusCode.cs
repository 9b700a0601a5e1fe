/*
 * Names HTTP status codes: standard 403 Forbidden and nonstandard 432.
 */
using Fennorix.Web.Mvc.Controllers;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    public enum StatusCode
    {
        Forbidden = 403,
        SessionUpdated = 432

    }
}
