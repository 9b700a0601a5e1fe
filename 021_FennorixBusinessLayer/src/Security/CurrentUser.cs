using System;

namespace Fennorix.BusinessLayer.Security
{
    /// <summary>
    /// Represents currently logged on user.
    /// </summary>
    public class CurrentUser
    {
        #region Properties

        /// <summary>
        /// Gets or sets user's ID.
        /// </summary>
        public Guid UserId
        {
            // Identifies the signed-in user; no value is checked or enforced here.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets user's principal name.
        /// </summary>
        public string UserName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets user's contact email.
        /// </summary>
        public string Email
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the time zone the current user uses.
        /// </summary>
        public string TimeZone
        {
            // Kept as a plain string; this class does not check that it names a real time zone.
            get;
            set;
        }
        #endregion
    }
}
