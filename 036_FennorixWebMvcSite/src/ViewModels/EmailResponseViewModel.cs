namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// What a response given from an e-mail shows: the task's subject, the response and the message.
    /// </summary>
    public class EmailResponseViewModel
    {
        public string Subject { get; set; }
        public string Response { get; set; }
        public string Message { get; set; }
    }
}
