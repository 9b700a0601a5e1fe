using System;
using System.Linq;
using System.Web.UI.WebControls;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Sharepoint.WebParts.BusinessLayer.wsView;
using Qframework.Client;
using Qframework.Client.Session;

namespace Fennorix.Sharepoint.WebParts.BusinessLayer
{
    /// <summary>
    /// A view's name, list type and columns, read from the Backend API at BackendUrl in a session
    /// of the web parts' account that closes after the read.
    /// </summary>
    public static class Views
    {
        public static ViewMessage GetViewMessage(Guid viewId)
        {
            return Read("GetTemplateView", viewId);
        }

        public static ViewMessage GetMyViewMessage(Guid viewId)
        {
            return Read("GetMyTemplateView", viewId);
        }

        /// <summary>
        /// Each read logs in, reads and logs out, so no session lasts between calls and every read
        /// pays a full login.
        /// </summary>
        private static ViewMessage Read(string operation, Guid viewId)
        {
            var config = new ServerConfig(FennorixConfig.GetConfigValue("BackendUrl"), "FennorixWebSite", "WebSite");
            var sessions = new SessionManager();
            // Blocks on the async login; a failed login throws before the try, so there is nothing
            // to log out.
            var session = sessions.LoginAsync(config, FennorixConfig.GetConfigValue("FennorixUser"), FennorixConfig.GetConfigValue("FennorixPassword"), null, null, null, null, false).GetAwaiter().GetResult();
            try
            {
                // The callbacks hand the session's id and tenant to the connector when it calls.
                var view = new Connector(config, () => session.SessionId, () => session.TenantId).Get<TemplateViewMessage>(operation, new { viewId });
                // Null Columns give an empty array; every column is left-aligned.
                return new ViewMessage
                {
                    ViewId = view.ListId,
                    Name = view.Name,
                    ListType = view.ListType,
                    Columns = (view.Columns ?? Enumerable.Empty<Qframework.BusinessLayer.Messages.Lists.ColumnAppearance>())
                        .Select(c => new ColumnMessage { ColumnId = c.Id, Header = c.Name, HorizontalAlign = HorizontalAlign.Left }).ToArray()
                };
            }
            finally
            {
                // Runs even when the read fails, so the session is always closed; a failing logout
                // replaces the read's exception.
                sessions.LogoutAsync(config, session.SessionId, session.TenantId).GetAwaiter().GetResult();
            }
        }
    }
}
