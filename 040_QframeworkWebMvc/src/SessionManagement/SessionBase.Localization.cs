using System.Globalization;

namespace Qframework.Web.Mvc.SessionManagement {
    public partial class SessionBase {
        /// <summary>
        /// Formats values in the session's culture.
        /// </summary>
        public UserLocalization UserLocalization => new UserLocalization(CultureName);
    }
}
