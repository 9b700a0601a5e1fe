using System.Configuration;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using Qframework.BackEnd.Messages.Security;
using Qframework.Client;
using Qframework.Client.Session;
using Qframework.Common.Session;

namespace Fennorix.Client.SecurityServices
{
    /// <summary>
    /// Logs the user of a tool on to a back-end host and off again. The open session, the tool and
    /// the dispatcher that reaches the host are kept in ToolSession.
    /// </summary>
    public static class SessionActions
    {
        private const string GatewayNamespace = "Fennorix.Backend.BusinessActionsGateway";

        /// <summary>
        /// Shows the logon dialog until the user logs on (true) or cancels (false). The dialog
        /// offers the tool's connections; without any, the one the appSettings backEndServer and
        /// backEndPort name.
        /// </summary>
        public static bool LogOnUser(string toolName)
        {
            if (ToolSession.UserConnections.Count == 0 && !string.IsNullOrEmpty(ConfigurationManager.AppSettings["backEndServer"]))
            {
                ToolSession.UserConnections.Add(new ServerInfo
                {
                    ServerName = ConfigurationManager.AppSettings["backEndServer"],
                    Port = ConfigurationManager.AppSettings["backEndPort"]
                });
            }
            using (var dialog = new LogOnDialog(toolName))
            {
                return dialog.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// Opens a session of the tool on the server with the user name and password the server
        /// info holds. A refused logon throws the host's FunctionalException and leaves no session.
        /// </summary>
        public static SessionResponse LogOn(string toolName, ServerInfo server)
        {
            XmlElement node = new XmlDocument().CreateElement("Service");
            node.SetAttribute("connectionMethod", "Remoting");
            node.SetAttribute("protocol", "tcp");
            node.SetAttribute("server", server.ServerName);
            node.SetAttribute("port", server.Port);
            node.SetAttribute("namespace", GatewayNamespace);
            IActionDispatcher dispatcher = new ActionDispatcherFactory().GetDispatcher(node);

            SessionResponse session = dispatcher.ExecuteSync<SessionResponse>(SessionManager.NewSessionOperation, new SessionRequest
            {
                CultureName = CultureInfo.CurrentCulture.Name,
                UICultureName = CultureInfo.CurrentUICulture.Name,
                Credentials = SessionManager.EncodeCredentials(server.UserName, server.Password, null),
                ToolName = toolName,
                ToolVersion = ToolSession.ToolVersion
            });
            ToolSession.ToolName = toolName;
            ToolSession.Dispatcher = dispatcher;
            ToolSession.Session = session;
            return session;
        }

        /// <summary>
        /// Closes the open session on the host, if any.
        /// </summary>
        public static void LogOffUser()
        {
            SessionResponse session = ToolSession.Session;
            if (session == null)
                return;
            ToolSession.Session = null;
            ToolSession.Dispatcher.ExecuteSync(SessionManager.CloseSessionOperation,
                new CloseSessionRequest { SessionId = session.SessionId, ToolName = ToolSession.ToolName }, typeof(void));
        }
    }
}
