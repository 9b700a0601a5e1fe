using Fennorix.Common;
using System;
using System.Collections.Generic;

namespace Fennorix.Web.Mvc.Site.Models
{
    /// <summary>
    /// Marked serializable so instances can be stored wherever the session is serialized. Every
    /// type held here, including the tool dictionary, must stay serializable too.
    /// </summary>
    [Serializable]
    public class FennorixSessionBaseInfo
    {
        /// <summary>
        /// User name
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// User profile email
        /// </summary>
        public string UserEmail { get; set; }

        /// <summary>
        /// Tenant Id
        /// </summary>
        public Guid TenantId { get; set; }

        /// <summary>
        /// User profile settings. Indicates if use Gravatar for user picture.
        /// </summary>
        public bool UseGravatarForProfilePicture { get; set; }

        /// <summary>
        /// Configured Theme
        /// </summary>
        public string Theme { get; set; }

        /// <summary>
        /// Configured User Authorized Tools
        /// </summary>
        public Dictionary<FennorixWebTool, string> AuthorizedTools { get; set; }

        /// <summary> User ID </summary>
        public Guid UserId { get; set; }

        /// <summary> User TimeZone </summary>
        public string TimeZoneName { get; set; }

        /// <summary> Present DateTime in ticks </summary>
        public long CreationTime { get; set; }

        /// <summary>Session cookie name</summary>
        public string SessionUserCookieName { get; set; }
    }
}
