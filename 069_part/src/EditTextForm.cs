/*
 * Dialog for editing a name and a description in two text boxes, with the OK button and both boxes
 * handed to a RequiredFieldsManager. The two-argument constructor chains to the parameterless one,
 * so the controls and the manager exist before the given values are stored and written into the
 * boxes.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Qframework.Common.Forms;

public sealed partial class EditTextForm : System.Windows.Forms.Form
{
	private System.Windows.Forms.Button btnCancel;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;
	private RequiredFieldsManager requiredFieldsManager;//The RequiredFieldsManager 
	private bool isEnabled = true;
	private string description;
	private string name;
	private System.Windows.Forms.Button btnOK;
	private System.Windows.Forms.TextBox txtDescription;
	private System.Windows.Forms.TextBox txtName;
	private HorizontalLine horizontalLine1;
	private HorizontalLine horizontalLine2;
	private FormHelpProvider formHelpProvider;
	private HorizontalLine horizontalLine3;
	
	public EditTextForm()
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
		requiredFieldsManager = new RequiredFieldsManager(btnOK,new System.Windows.Forms.Control[]{this.txtName,this.txtDescription});
	}

	/// <summary>
	/// Chaining to this() runs InitializeComponent first; without it txtName and txtDescription
	/// would still be null when their Text is assigned below.
	/// </summary>
	public EditTextForm(string description, string name):this()
	{
		this.description = description;
		this.name = name;
		this.isEnabled = false;
		this.txtName.Text = name;
		this.txtDescription.Text = description;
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
