using System;

namespace Qframework.Web.Mvc.SessionManagement {
    /// <summary>
    /// Plain mutable holder for one signed-in session; every property can be set freely and nothing
    /// is validated.
    /// </summary>
    public class SessionBase {
        public Guid SessionId { get; set; }

        public Guid UserId { get; set; }

        public string UserName { get; set; }

        public string CultureName { get; set; }

        /// <summary>
        /// Null unless assigned; check before enumerating the rights.
        /// </summary>
        public string[] SecurityDescriptor { get; set; }

        public Guid TenantId { get; set; }

        public string UserEmail { get; set; }

        public DateTime ExpirationDate { get; set; }

    }
}
