/*
 * Lets the user either pick an existing database-connection template parameter or configure a new
 * connection in a dialog, and then builds a DatabaseComponent from that choice. On load it lists
 * the DatabaseConnection parameters sorted by name and preselects the existing-parameter option
 * only when there is at least one. Radio changes, combo selection and dialog results report
 * validity through OnValidityChanged. GetComponent builds a component only while Valid is true.
 * ValidateBeforeConfirm blocks confirmation when the chosen parameter yields an empty connection
 * string.
 */
using Fennorix.ComponentIntegration.Interfaces;
using Fennorix.DataSource.Design.Forms;
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Fennorix.ComponentIntegration.DatabaseIntegration.Properties;
using Fennorix.DataSource.Design;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Qframework.Common.Forms;
using Qframework.Common;

namespace Fennorix.ComponentIntegration.DatabaseIntegration
{
	public class DatabaseComponentChooser : ComponentChooserBase
	{
		private ComboBox cbParameters;
		private Button btConfigure;
		private RadioButton rbConfigure;
		private RadioButton rbUseExisting;
		private GroupBox grpDatabase;
		/// <summary>
		/// These fields hold the values from the last dialog closed with OK and stay null until
		/// then, which keeps the configure option invalid.
		/// </summary>
		private string provider;
		private string server;
		private string connectionString;
		private string database;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseComponentChooser));
			this.cbParameters = new System.Windows.Forms.ComboBox();
			this.btConfigure = new System.Windows.Forms.Button();
			this.rbConfigure = new System.Windows.Forms.RadioButton();
			this.rbUseExisting = new System.Windows.Forms.RadioButton();
			this.grpDatabase = new System.Windows.Forms.GroupBox();
			this.grpDatabase.SuspendLayout();
			this.SuspendLayout();
			// 
			// cbParameters
			// 
			resources.ApplyResources(this.cbParameters, "cbParameters");
			this.cbParameters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbParameters.FormattingEnabled = true;
			this.cbParameters.Name = "cbParameters";
			this.cbParameters.SelectedIndexChanged += new System.EventHandler(cbParameters_SelectedIndexChanged);
			// 
			// btConfigure
			// 
			resources.ApplyResources(this.btConfigure, "btConfigure");
			this.btConfigure.Name = "btConfigure";
			this.btConfigure.UseVisualStyleBackColor = true;
			this.btConfigure.Click += new System.EventHandler(btConfigure_Click);
			// 
			// rbConfigure
			// 
			resources.ApplyResources(this.rbConfigure, "rbConfigure");
			this.rbConfigure.Name = "rbConfigure";
			this.rbConfigure.UseVisualStyleBackColor = true;
			this.rbConfigure.CheckedChanged += new System.EventHandler(rbUsers_CheckedChanged);
			// 
			// rbUseExisting
			// 
			resources.ApplyResources(this.rbUseExisting, "rbUseExisting");
			this.rbUseExisting.Checked = true;
			this.rbUseExisting.Name = "rbUseExisting";
			this.rbUseExisting.TabStop = true;
			this.rbUseExisting.UseVisualStyleBackColor = true;
			this.rbUseExisting.CheckedChanged += new System.EventHandler(rbUsers_CheckedChanged);
			// 
			// grpDatabase
			// 
			resources.ApplyResources(this.grpDatabase, "grpDatabase");
			this.grpDatabase.Controls.Add(this.rbUseExisting);
			this.grpDatabase.Controls.Add(this.cbParameters);
			this.grpDatabase.Controls.Add(this.rbConfigure);
			this.grpDatabase.Controls.Add(this.btConfigure);
			this.grpDatabase.Name = "grpDatabase";
			this.grpDatabase.TabStop = false;
			// 
			// DatabaseComponentChooser
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.grpDatabase);
			this.Name = "DatabaseComponentChooser";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(DatabaseComponentChooser_Load);
			this.grpDatabase.ResumeLayout(false);
			this.grpDatabase.PerformLayout();
			this.ResumeLayout(false);
		}

		public override IIntegrationComponent GetComponent()
		{
			if (Valid)
			{
				if (rbUseExisting.Checked)
				{
					// The cast relies on the combo holding only
					// ListBoxItem<TemplateParameterMessage> entries, as the Load handler adds
					// them.
					return new DatabaseComponent(((ListBoxItem<TemplateParameterMessage>)cbParameters.SelectedItem).Value);
				}
				else
				{
					return new DatabaseComponent(provider, server, database, connectionString);
				}
			}
			return null;
		}

		public override string ComponentTypeName => Resources.DatabaseFriendlyName;

		private void DatabaseComponentChooser_Load(object sender, EventArgs e)
		{
			// TemplateParameters is not read while the control is hosted in the designer.
			if (DesignMode)
				return;

			var integrationParams = TemplateParameters.Cast<TemplateParameterMessage>().Where(param => param.ParameterType == TemplateParameterType.DatabaseConnection).OrderBy(param => param.Name);
			cbParameters.Items.Clear();
			foreach (var integrationParam in integrationParams)
			{
				cbParameters.Items.Add(new ListBoxItem<TemplateParameterMessage>(integrationParam.Name, integrationParam));
			}
			if (cbParameters.Items.Count > 0)
			{
				cbParameters.SelectedIndex = 0;
			}
			rbUseExisting.Checked = cbParameters.Items.Count > 0;
			rbConfigure.Checked = !rbUseExisting.Checked;
			// Called directly because CheckedChanged fires only when the value changes, so enabled
			// states and validity could otherwise stay unrefreshed.
			rbUsers_CheckedChanged(null, EventArgs.Empty);
		}

		private void rbUsers_CheckedChanged(object sender, EventArgs e)
		{
			cbParameters.Enabled = rbUseExisting.Checked;
			btConfigure.Enabled = rbConfigure.Checked;
			if (rbUseExisting.Checked)
			{
				OnValidityChanged(cbParameters.SelectedItem != null);
			}
			else
			{
				// The configure option counts as valid once the dialog has produced a non-empty
				// connection string.
				OnValidityChanged(!string.IsNullOrEmpty(connectionString));
			}
		}

		private void btConfigure_Click(object sender, EventArgs e)
		{
			// The dialog is prefilled with the previous values, so reopening it edits the last
			// configuration; Cancel leaves the fields and validity unchanged.
			FrmDBConnection dbForm = new FrmDBConnection(false);
			dbForm.Provider = provider;
			dbForm.ConnectionString = connectionString;
			dbForm.DataBase = database;
			if (dbForm.ShowDialog() == DialogResult.OK)
			{
				provider = dbForm.Provider;
				connectionString = dbForm.ConnectionString;
				database = dbForm.DataBase;
				server = DBDataSource.GetServerName(provider, connectionString);
				OnValidityChanged(true);
			}
		}

		private void cbParameters_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnValidityChanged(cbParameters.SelectedIndex > -1);
		}

		public override bool ValidateBeforeConfirm()
		{
			if (rbUseExisting.Checked && cbParameters.SelectedItem != null)
			{
				var parameter = ((ListBoxItem<TemplateParameterMessage>)cbParameters.SelectedItem).Value;
				string provider = null, database = null;
				if (string.IsNullOrEmpty(parameter.GetConnectionString(out provider, out database)))
				{
					MessageBoxHelper.ShowWarning(Fennorix.DataSource.Design.Properties.Resources.DataBaseConnectionNotConfigured);
					return false;
				}
			}
			return true;
		}
	}
}
