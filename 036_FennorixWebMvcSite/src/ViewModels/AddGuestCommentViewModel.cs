namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A guest's response given from an e-mail, with the comment the guest adds to it.
    /// </summary>
    public class AddGuestCommentViewModel
    {
        public string Token { get; set; }
        public string Key { get; set; }
        public string Response { get; set; }
        public string Subject { get; set; }
        public string Comment { get; set; }
    }
}
