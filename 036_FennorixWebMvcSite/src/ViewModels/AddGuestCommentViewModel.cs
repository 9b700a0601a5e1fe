namespace Fennorix.Web.Mvc.Site.ViewModels
{
    public class AddGuestCommentViewModel
    {
    }
}
