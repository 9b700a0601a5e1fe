using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A task a guest answers through a token sent by e-mail.
    /// </summary>
    public class GuestTaskModel : TaskModel
    {
        public Guid TenantId { get; set; }
        public string Token { get; set; }
        public string Email { get; set; }
    }
}
