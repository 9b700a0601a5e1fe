using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A flow a guest starts: the tenant and the reCAPTCHA token of the form.
    /// </summary>
    public class GuestFlowModel : FlowModel
    {
        public Guid TenantId { get; set; }
        public string ReCAPTCHAToken { get; set; }
    }
}
