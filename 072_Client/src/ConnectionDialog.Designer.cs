partial class ConnectionDialog
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.serverLabel = new System.Windows.Forms.Label();
        this.serverNameCombo = new System.Windows.Forms.ComboBox();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.integrateRadio = new System.Windows.Forms.RadioButton();
        this.credentialsRadio = new System.Windows.Forms.RadioButton();
        this.passwordField = new System.Windows.Forms.TextBox();
        this.passwordLabel = new System.Windows.Forms.Label();
        this.usernameField = new System.Windows.Forms.TextBox();
        this.usernameLabel = new System.Windows.Forms.Label();
        this.connectAutomaticallyCheck = new System.Windows.Forms.CheckBox();
        this.okButton = new System.Windows.Forms.Button();
        this.cancelButton = new System.Windows.Forms.Button();
        this.savePasswordCheck = new System.Windows.Forms.CheckBox();
        this.portField = new System.Windows.Forms.TextBox();
        this.portLabel = new System.Windows.Forms.Label();
        this.groupBox1.SuspendLayout();
        this.SuspendLayout();
        // 
        // serverLabel
        // 
        this.serverLabel.AutoSize = true;
        this.serverLabel.Location = new System.Drawing.Point(15, 18);
        this.serverLabel.Name = "serverLabel";
        this.serverLabel.Size = new System.Drawing.Size(89, 13);
        this.serverLabel.TabIndex = 0;
        this.serverLabel.Text = "&Server Name/IP:";
        // 
        // serverNameCombo
        // 
        this.serverNameCombo.FormattingEnabled = true;
        this.serverNameCombo.Location = new System.Drawing.Point(117, 15);
        this.serverNameCombo.Name = "serverNameCombo";
        this.serverNameCombo.Size = new System.Drawing.Size(121, 21);
        this.serverNameCombo.TabIndex = 1;
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.integrateRadio);
        this.groupBox1.Controls.Add(this.credentialsRadio);
        this.groupBox1.Controls.Add(this.passwordField);
        this.groupBox1.Controls.Add(this.passwordLabel);
        this.groupBox1.Controls.Add(this.usernameField);
        this.groupBox1.Controls.Add(this.usernameLabel);
        this.groupBox1.Location = new System.Drawing.Point(12, 103);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(260, 132);
        this.groupBox1.TabIndex = 4;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "Log on as";
        // 
        // integrateRadio
        // 
        this.integrateRadio.AutoSize = true;
        this.integrateRadio.Location = new System.Drawing.Point(8, 21);
        this.integrateRadio.Name = "integrateRadio";
        this.integrateRadio.Size = new System.Drawing.Size(200, 17);
        this.integrateRadio.TabIndex = 0;
        this.integrateRadio.TabStop = true;
        this.integrateRadio.Text = "&Use the app Pool Identity for this server";
        this.integrateRadio.UseVisualStyleBackColor = true;
        // 
        // credentialsRadio
        // 
        this.credentialsRadio.AutoSize = true;
        this.credentialsRadio.Location = new System.Drawing.Point(8, 44);
        this.credentialsRadio.Name = "credentialsRadio";
        this.credentialsRadio.Size = new System.Drawing.Size(96, 17);
        this.credentialsRadio.TabIndex = 1;
        this.credentialsRadio.TabStop = true;
        this.credentialsRadio.Text = "&Use Credentials";
        this.credentialsRadio.UseVisualStyleBackColor = true;
        // 
        // passwordField
        // 
        this.passwordField.Location = new System.Drawing.Point(109, 94);
        this.passwordField.Name = "passwordField";
        this.passwordField.PasswordChar = '*';
        this.passwordField.Size = new System.Drawing.Size(136, 20);
        this.passwordField.TabIndex = 5;
        // 
        // passwordLabel
        // 
        this.passwordLabel.AutoSize = true;
        this.passwordLabel.Location = new System.Drawing.Point(14, 97);
        this.passwordLabel.Name = "passwordLabel";
        this.passwordLabel.Size = new System.Drawing.Size(56, 13);
        this.passwordLabel.TabIndex = 4;
        this.passwordLabel.Text = "&Password:";
        // 
        // usernameField
        // 
        this.usernameField.Location = new System.Drawing.Point(109, 68);
        this.usernameField.Name = "usernameField";
        this.usernameField.Size = new System.Drawing.Size(136, 20);
        this.usernameField.TabIndex = 3;
        // 
        // usernameLabel
        // 
        this.usernameLabel.AutoSize = true;
        this.usernameLabel.Location = new System.Drawing.Point(13, 71);
        this.usernameLabel.Name = "usernameLabel";
        this.usernameLabel.Size = new System.Drawing.Size(58, 13);
        this.usernameLabel.TabIndex = 2;
        this.usernameLabel.Text = "&Username:";
        // 
        // connectAutomaticallyCheck
        // 
        this.connectAutomaticallyCheck.AutoSize = true;
        this.connectAutomaticallyCheck.Location = new System.Drawing.Point(12, 251);
        this.connectAutomaticallyCheck.Name = "connectAutomaticallyCheck";
        this.connectAutomaticallyCheck.Size = new System.Drawing.Size(135, 17);
        this.connectAutomaticallyCheck.TabIndex = 6;
        this.connectAutomaticallyCheck.Text = "&Connect Automatically";
        this.connectAutomaticallyCheck.UseVisualStyleBackColor = true;
        // 
        // okButton
        // 
        this.okButton.Location = new System.Drawing.Point(72, 282);
        this.okButton.Name = "okButton";
        this.okButton.Size = new System.Drawing.Size(75, 23);
        this.okButton.TabIndex = 7;
        this.okButton.Text = "&OK";
        this.okButton.UseVisualStyleBackColor = true;
        // 
        // cancelButton
        // 
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(164, 282);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new System.Drawing.Size(75, 23);
        this.cancelButton.TabIndex = 8;
        this.cancelButton.Text = "&Cancel";
        this.cancelButton.UseVisualStyleBackColor = true;
        // 
        // savePasswordCheck
        // 
        this.savePasswordCheck.AutoSize = true;
        this.savePasswordCheck.Location = new System.Drawing.Point(12, 77);
        this.savePasswordCheck.Name = "savePasswordCheck";
        this.savePasswordCheck.Size = new System.Drawing.Size(216, 17);
        this.savePasswordCheck.TabIndex = 2;
        this.savePasswordCheck.Text = "Save password and log on automatically";
        this.savePasswordCheck.UseVisualStyleBackColor = true;
        // 
        // portField
        // 
        this.portField.Location = new System.Drawing.Point(117, 49);
        this.portField.Name = "portField";
        this.portField.Size = new System.Drawing.Size(47, 20);
        this.portField.TabIndex = 3;
        // 
        // portLabel
        // 
        this.portLabel.AutoSize = true;
        this.portLabel.Location = new System.Drawing.Point(15, 50);
        this.portLabel.Name = "portLabel";
        this.portLabel.Size = new System.Drawing.Size(70, 13);
        this.portLabel.TabIndex = 5;
        this.portLabel.Text = "Server &Port:";
        // 
        // ConnectionDialog
        // 
        this.AcceptButton = this.okButton;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(283, 318);
        this.Controls.Add(this.portField);
        this.Controls.Add(this.portLabel);
        this.Controls.Add(this.savePasswordCheck);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.connectAutomaticallyCheck);
        this.Controls.Add(this.groupBox1);
        this.Controls.Add(this.serverNameCombo);
        this.Controls.Add(this.serverLabel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Name = "ConnectionDialog";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Connection Properties";
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label serverLabel;
    private System.Windows.Forms.ComboBox serverNameCombo;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.RadioButton integrateRadio;
    private System.Windows.Forms.RadioButton credentialsRadio;
    private System.Windows.Forms.TextBox passwordField;
    private System.Windows.Forms.Label passwordLabel;
    private System.Windows.Forms.TextBox usernameField;
    private System.Windows.Forms.Label usernameLabel;
    private System.Windows.Forms.CheckBox connectAutomaticallyCheck;
    private System.Windows.Forms.Button okButton;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.CheckBox savePasswordCheck;
    private System.Windows.Forms.TextBox portField;
    private System.Windows.Forms.Label portLabel;
}
