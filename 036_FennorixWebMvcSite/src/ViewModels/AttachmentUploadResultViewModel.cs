using System.Collections.Generic;
using Fennorix.Web.Mvc.Models;

namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// What an upload form's frame shows: the result, its message and the attachments stored.
    /// </summary>
    public class AttachmentUploadResultViewModel
    {
        public string Result { get; set; }
        public string Message { get; set; }
        public List<AttachmentViewModel> Attachments { get; set; }
    }
}
