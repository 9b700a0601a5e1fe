/*
 * Fills a connection-properties form from the session's saved connections, either as a blank entry
 * for adding a server or pre-filled from a given ServerInfo for editing one. Both constructors
 * build the controls first and then set _isLoading to true while they fill the server list, port,
 * log-on choice and checkboxes, clearing it at the end. The log-on choice decides which credential
 * controls are enabled: integrated log-on clears and disables username, password and
 * save-password, while credential log-on fills and enables them.
 */
using System;
using System.Windows.Forms;

using Qframework.Client.Session;
using Qframework.Common.Session;

internal sealed partial class ConnectionDialog : Form
{
        /// <summary>
        /// True only while a constructor is filling the controls; each constructor resets it to
        /// false as its last step.
        /// </summary>
        bool _isLoading = false;
        /// <summary>
        /// Copied from the edited ServerInfo; stays empty when the dialog is opened for a new
        /// connection.
        /// </summary>
        string _functionalGroup = String.Empty;
        string _originalExpandedNode = String.Empty;

    /// <summary>
    /// For use with Add New
    /// </summary>
    public ConnectionDialog()
    {
        InitializeComponent();

        _isLoading = true;
        serverNameCombo.Items.Clear();
        foreach (ServerInfo conn in ToolSession.UserConnections)
        {
            serverNameCombo.Items.Add(conn.ServerName);
        }

        // With saved connections, the first server name is selected. With none, defaults are
        // applied instead: port 7777, integrated log-on, and the credential fields cleared and
        // disabled.
        if (serverNameCombo.Items.Count > 0)
        {
            serverNameCombo.SelectedIndex = 0;
        }
        else
        {
            portField.Text = "7777";
            integrateRadio.Checked = true;
            passwordField.Text = string.Empty;
            usernameField.Text = string.Empty;
            passwordField.Enabled = false;
            usernameField.Enabled = false;
            passwordLabel.Enabled = false;
            usernameLabel.Enabled = false;
            savePasswordCheck.Checked = false;
            savePasswordCheck.Enabled = false;
            connectAutomaticallyCheck.Checked = false;
        }

        _isLoading = false;
    }

    /// <summary>
    /// For use with Edit Select
    /// </summary>
    public ConnectionDialog(
        ServerInfo serverInfo,
        string originalExpandedNode)
    {
        InitializeComponent();

        _isLoading = true;
        _originalExpandedNode = originalExpandedNode;
        _functionalGroup = serverInfo.FunctionalGroup;
        serverNameCombo.Items.Clear();
        foreach (var conn in ToolSession.UserConnections)
        {
            serverNameCombo.Items.Add(conn.ServerName);
            // A matching name moves the selection to the item just added, so if several saved
            // entries match, the last one stays selected.
            if (conn.ServerName == serverInfo.ServerName)
            {
                serverNameCombo.SelectedIndex = serverNameCombo.Items.Count - 1;
            }
        }

        // SelectedIndex is still -1 when the edited server is not among the saved connections, so
        // its name is appended and selected to keep it visible.
        if (serverNameCombo.SelectedIndex < 0)
        {
            serverNameCombo.Items.Add(serverInfo.ServerName);
            serverNameCombo.SelectedIndex = serverNameCombo.Items.Count - 1;
        }

        portField.Text = serverInfo.Port;

        if (serverInfo.IntegratedLogOn)
        {
            integrateRadio.Checked = true;
            passwordField.Text = string.Empty;
            usernameField.Text = string.Empty;
            passwordField.Enabled = false;
            usernameField.Enabled = false;
            passwordLabel.Enabled = false;
            usernameLabel.Enabled = false;
            savePasswordCheck.Checked = false;
            savePasswordCheck.Enabled = false;
        }
        else
        {
            credentialsRadio.Checked = true;
            usernameField.Text = serverInfo.UserName;
            passwordField.Text = serverInfo.Password;
            usernameField.Enabled = true;
            passwordField.Enabled = true;
            usernameLabel.Enabled = true;
            passwordLabel.Enabled = true;
            savePasswordCheck.Checked = serverInfo.SavePassword;
            savePasswordCheck.Enabled = true;
        }

        // Checked whenever any auto-connect target is set, even if that target is a different
        // server.
        connectAutomaticallyCheck.Checked =
            !string.IsNullOrWhiteSpace(ToolSession.AutomaticallyConnectTo);

        _isLoading = false;
    }

    protected override void Dispose(bool disposing)
    {
        bool isManagedResource = disposing;

        // The designer container is disposed only on explicit disposal; base.Dispose runs in both
        // cases.
        if (isManagedResource)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        base.Dispose(disposing); // Call base class
    }
}
