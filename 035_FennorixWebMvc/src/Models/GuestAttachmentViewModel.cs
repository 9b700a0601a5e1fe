using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// An attachment a guest adds to the task of the token.
    /// </summary>
    public class GuestAttachmentViewModel : AttachmentViewModel
    {
        public string Email { get; set; }
        public Guid TenantId { get; set; }
        public string Token { get; set; }
    }
}
