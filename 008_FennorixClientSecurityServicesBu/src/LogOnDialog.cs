using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Qframework.Client.Session;
using Qframework.Common.Exceptions;
using Qframework.Common.Forms;
using Qframework.Common.Session;

[assembly: InternalsVisibleTo("Fennorix.Bpa.Tests")]

namespace Fennorix.Client.SecurityServices
{
    /// <summary>
    /// Asks for the server and the user's credentials and logs the user on.
    /// </summary>
    internal sealed partial class LogOnDialog : Form
    {
        private readonly string toolName;

        public LogOnDialog(string toolName)
        {
            InitializeComponent();
            this.toolName = toolName;

            foreach (ServerInfo conn in ToolSession.UserConnections)
            {
                serverNameCombo.Items.Add(conn.ServerName);
            }
            // The first saved server fills the form; with none, a new connection's default port.
            portField.Text = "7777";
            if (serverNameCombo.Items.Count > 0)
            {
                serverNameCombo.SelectedIndex = 0;
            }
        }

        private void serverNameCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (serverNameCombo.SelectedIndex < 0)
                return;
            ServerInfo conn = ToolSession.UserConnections[serverNameCombo.SelectedIndex];
            portField.Text = conn.Port;
            usernameField.Text = conn.UserName;
            passwordField.Text = conn.Password;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string refusal = LogOn();
            if (refusal != null)
                MessageBoxHelper.ShowWarning(refusal);
        }

        /// <summary>
        /// Logs the user on with the dialog's fields. A refused logon leaves the result unset, so the
        /// dialog stays open, and returns the host's message.
        /// </summary>
        internal string LogOn()
        {
            try
            {
                SessionActions.LogOn(toolName, new ServerInfo
                {
                    ServerName = serverNameCombo.Text.Trim(),
                    Port = portField.Text.Trim(),
                    UserName = usernameField.Text,
                    Password = passwordField.Text
                });
            }
            catch (FunctionalException ex)
            {
                return ex.Message;
            }
            DialogResult = DialogResult.OK;
            return null;
        }
    }
}
