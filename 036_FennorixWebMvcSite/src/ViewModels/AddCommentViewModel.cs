using System;

namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A response given from an e-mail, with the comment the user adds to it.
    /// </summary>
    public class AddCommentViewModel
    {
        public Guid FlowId { get; set; }
        public Guid FlowStepId { get; set; }
        public Guid FlowStepToId { get; set; }
        public string Key { get; set; }
        public string Response { get; set; }
        public string Subject { get; set; }
        public string Comment { get; set; }
    }
}
