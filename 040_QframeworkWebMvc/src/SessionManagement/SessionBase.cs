/*
 * Holds a web-side copy of a user session, filled from a back-end session response or left at
 * defaults for later property assignment.
 */
using System;
using Qframework.BackEnd.Messages.Security;

namespace Qframework.Web.Mvc.SessionManagement {
    public partial class SessionBase {
        /// <summary>
        /// Leaves the Guids as Guid.Empty, the strings and array null, and the expiration at
        /// DateTime.MinValue.
        /// </summary>
        public SessionBase() {
        }

        /// <summary>
        /// Copies the session the back end opened.
        /// </summary>
        public SessionBase(SessionResponse session) {
            // A null session throws NullReferenceException here, before any property is set.
            SessionId = session.SessionId;
            UserId = session.UserId;
            UserName = session.UserName;
            CultureName = session.CultureName;
            // Shares the response's array reference, so changes to either array's elements show in
            // both.
            SecurityDescriptor = session.SecurityDescriptor;
            TenantId = session.TenantId;
            UserEmail = session.UserEmail;
            // The response's SessionExpiresOn becomes ExpirationDate.
            ExpirationDate = session.SessionExpiresOn;
        }

        public Guid SessionId { get; set; }

        public Guid UserId { get; set; }

        public string UserName { get; set; }

        public string CultureName { get; set; }

        public string[] SecurityDescriptor { get; set; }

        public Guid TenantId { get; set; }

        public string UserEmail { get; set; }

        public DateTime ExpirationDate { get; set; }

    }
}
