using System;
using System.Windows.Forms;
using Qframework.Client.Session;
using Qframework.Common.Session;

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
            // A refused logon throws before the result is set: the program's exception handler
            // shows the host's message and the dialog stays open.
            SessionActions.LogOn(toolName, new ServerInfo
            {
                ServerName = serverNameCombo.Text.Trim(),
                Port = portField.Text.Trim(),
                UserName = usernameField.Text,
                Password = passwordField.Text
            });
            DialogResult = DialogResult.OK;
        }
    }
}
