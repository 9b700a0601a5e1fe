/*
 * Registers the CustomForms MVC area and its single default route.
 */
using System.Web.Mvc;

namespace Fennorix.Web.Mvc.Site.Areas.CustomForms
{
    public class CustomFormsAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "CustomForms";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // Matches CustomForms/{controller}/{action}/{id}. Action defaults to Index and id may
            // be omitted, so CustomForms/Flow resolves to the Index action of Flow.
            context.MapRoute(
                "CustomForms_default",
                "CustomForms/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
