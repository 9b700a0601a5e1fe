namespace Fennorix.Web.Mvc.Site.ViewModels
{
    public class AddCommentViewModel
    {
    }
}
