/*
 * Adds one global MVC filter, HandleErrorAttribute, to the collection it is given.
 */
using System.Web;
using System.Web.Mvc;

namespace Fennorix.Web.ServicesAPI
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
