/*
 * Dialog with a single text area whose OK button and text area are handed to a
 * RequiredFieldsManager only when the constructor is told the field is required.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.DataSource.Design;
using Qframework.Common.Forms;

public sealed partial class RequiredFieldsDialog : System.Windows.Forms.Form
{
	private bool isRequired;
	private RequiredFieldsManager requiredFieldsManager;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Button btnOK;
	private System.Windows.Forms.Button btnCancel;
	private TextArea txtText;
	private FormHelpProvider formHelpProvider;

	public RequiredFieldsDialog(bool isRequired)
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
		this.isRequired = isRequired;
		// When isRequired is false no manager is created and requiredFieldsManager stays null, so
		// any code using it must allow for null.
		if (this.isRequired)
		{
			requiredFieldsManager = new RequiredFieldsManager(btnOK,new System.Windows.Forms.Control[]{this.txtText});
		}
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
}
