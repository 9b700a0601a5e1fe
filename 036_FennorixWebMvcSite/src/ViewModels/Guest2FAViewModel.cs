namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// The second-factor page of a guest task: the token, the token it was first opened with, and
    /// the page's state.
    /// </summary>
    public class Guest2FAViewModel
    {
        public string Token { get; set; }
        public string OriginalToken { get; set; }
        public VerificationState State { get; set; }
    }
}
