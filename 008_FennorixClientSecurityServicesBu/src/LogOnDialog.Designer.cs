namespace Fennorix.Client.SecurityServices
{
    partial class LogOnDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.serverLabel = new System.Windows.Forms.Label();
            this.serverNameCombo = new System.Windows.Forms.ComboBox();
            this.portLabel = new System.Windows.Forms.Label();
            this.portField = new System.Windows.Forms.TextBox();
            this.usernameLabel = new System.Windows.Forms.Label();
            this.usernameField = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.passwordField = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // serverLabel
            // 
            this.serverLabel.AutoSize = true;
            this.serverLabel.Location = new System.Drawing.Point(12, 18);
            this.serverLabel.Name = "serverLabel";
            this.serverLabel.TabIndex = 0;
            this.serverLabel.Text = "&Server Name/IP:";
            // 
            // serverNameCombo
            // 
            this.serverNameCombo.FormattingEnabled = true;
            this.serverNameCombo.Location = new System.Drawing.Point(117, 15);
            this.serverNameCombo.Name = "serverNameCombo";
            this.serverNameCombo.Size = new System.Drawing.Size(150, 21);
            this.serverNameCombo.TabIndex = 1;
            this.serverNameCombo.SelectedIndexChanged += new System.EventHandler(this.serverNameCombo_SelectedIndexChanged);
            // 
            // portLabel
            // 
            this.portLabel.AutoSize = true;
            this.portLabel.Location = new System.Drawing.Point(12, 48);
            this.portLabel.Name = "portLabel";
            this.portLabel.TabIndex = 2;
            this.portLabel.Text = "Server &Port:";
            // 
            // portField
            // 
            this.portField.Location = new System.Drawing.Point(117, 45);
            this.portField.Name = "portField";
            this.portField.Size = new System.Drawing.Size(50, 20);
            this.portField.TabIndex = 3;
            // 
            // usernameLabel
            // 
            this.usernameLabel.AutoSize = true;
            this.usernameLabel.Location = new System.Drawing.Point(12, 84);
            this.usernameLabel.Name = "usernameLabel";
            this.usernameLabel.TabIndex = 4;
            this.usernameLabel.Text = "&Username:";
            // 
            // usernameField
            // 
            this.usernameField.Location = new System.Drawing.Point(117, 81);
            this.usernameField.Name = "usernameField";
            this.usernameField.Size = new System.Drawing.Size(150, 20);
            this.usernameField.TabIndex = 5;
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(12, 113);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.TabIndex = 6;
            this.passwordLabel.Text = "&Password:";
            // 
            // passwordField
            // 
            this.passwordField.Location = new System.Drawing.Point(117, 110);
            this.passwordField.Name = "passwordField";
            this.passwordField.PasswordChar = '*';
            this.passwordField.Size = new System.Drawing.Size(150, 20);
            this.passwordField.TabIndex = 7;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(111, 148);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 8;
            this.okButton.Text = "&OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(192, 148);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // LogOnDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(283, 185);
            this.Controls.Add(this.serverLabel);
            this.Controls.Add(this.serverNameCombo);
            this.Controls.Add(this.portLabel);
            this.Controls.Add(this.portField);
            this.Controls.Add(this.usernameLabel);
            this.Controls.Add(this.usernameField);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.passwordField);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogOnDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Log On";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label serverLabel;
        private System.Windows.Forms.ComboBox serverNameCombo;
        private System.Windows.Forms.Label portLabel;
        private System.Windows.Forms.TextBox portField;
        private System.Windows.Forms.Label usernameLabel;
        private System.Windows.Forms.TextBox usernameField;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.TextBox passwordField;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
