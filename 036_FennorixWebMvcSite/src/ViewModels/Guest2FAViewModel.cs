namespace Fennorix.Web.Mvc.Site.ViewModels
{
    public class Guest2FAViewModel
    {
    }
}
