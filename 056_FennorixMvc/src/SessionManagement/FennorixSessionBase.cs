/*
 * Extends `SessionBase` with profile-picture, theme and tool-authorization data copied from the
 * login `SessionResponse`. `ToolAllowedOperations` starts empty and is filled by the session
 * manager from the security descriptor.
 */
using System.Collections.Generic;
using Fennorix.Common;
using Qframework.BackEnd.Messages.Security;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.Mvc.SessionManagement
{
    public abstract class FennorixSessionBase : SessionBase
    {
        public FennorixSessionBase(SessionResponse session) : base(session)
        {
            UseGravatarForProfilePicture = session.UseGravatarForProfilePicture;
            Theme = session.Theme;
            AuthorizedTools = session.AuthorizedTools;
        }

        public bool UseGravatarForProfilePicture { get; set; }
        public string Theme { get; set; }
        public Dictionary<FennorixWebTool, string> AuthorizedTools { get; set; }
        /// <summary>
        /// Getter-only with a fresh list per instance; callers add to it rather than replace it.
        /// </summary>
        public List<ToolOperation> ToolAllowedOperations { get; } = new List<ToolOperation>();
    }
}
