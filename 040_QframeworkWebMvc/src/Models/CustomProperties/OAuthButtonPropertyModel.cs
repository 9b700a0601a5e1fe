using Fennorix.Common.OAuth;
using Qframework.Common;

namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// Describes a sign-in button field; OAuthValue carries the connection and channel ids used
    /// after authenticating.
    /// </summary>
    public class OAuthButtonPropertyModel : PropertyModel
    {
        /// <summary>
        /// Controller Name to redicrect after authenticate
        /// </summary>
        public string ControllerName { get; set; }

        /// <summary>
        /// Connection and Channel id
        /// </summary>
        public OAuthFieldValueModel OAuthValue { get; set; }

        public string Text { get; set; }
        public string IconCssClass { get; set; }
        public OAuthSenderType Type { get; set; }
        /// <summary>
        /// Resource name for custom "connected as" text shown once the connection is made.
        /// </summary>
        public string CustomConnectedAsResource { get; set; }
    }
}
