/*
 * Provides a modal dialog for editing the handled events of a SolutionVersion. The constructor
 * loads the version's current list into the mapper control. OK writes the edited list back and
 * closes with DialogResult.OK, while Cancel closes without writing anything. When the form loads,
 * it is made read-only unless the current package is checked out by the current user.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Fennorix.Application.Bpm.BusinessLayer;
using Qframework.Common;
using Qframework.Common.Forms;
using Fennorix.Common;
using Fennorix.Steps.Design.Controls;

public sealed class EventMappingDialog : Form
{
	private SolutionVersion _solutionVersion;
	private IContainer components;
	private Button OkButton;
	private Button _cancelButton;
	private CtrlEventMapper _ctrlEventMapper;
	private FormHelpProvider _formHelpProvider;

	public EventMappingDialog(SolutionVersion solutionVersion)
	{
		InitializeComponent();
		_solutionVersion = solutionVersion;
        // This must come after InitializeComponent, because the mapper control is created there.
        _ctrlEventMapper.SetHandledEventsList(_solutionVersion.HandledEvents);
	}

	private void SolutionVersionTriggerEditor_Load(object sender, EventArgs e)
	{
		if (Solution.CurrentPackage.CheckoutStatus != CheckoutStatus.CheckoutByMe)
			FormUtilities.MakeFormReadOnly(this);
	}

	private void OkButton_Click(object sender, EventArgs e)
	{
		// This is the only place the edited list replaces the version's list, so a cancelled
		// dialog leaves the SolutionVersion unchanged.
		_solutionVersion.HandledEvents = _ctrlEventMapper.GetHandledEventsList();
		this.DialogResult = DialogResult.OK;
		this.Close();	
	}

	private void CancelButton_Click(object sender, EventArgs e)
	{
		this.DialogResult = DialogResult.Cancel;
		this.Close();
	}

	protected override void Dispose( bool disposing )
	{
		if ( disposing && (components != null) )
		{
			components.Dispose();
		}
		base.Dispose( disposing );
	}

	#region Windows Form Designer generated code
	private void InitializeComponent()
	{
        ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventMappingDialog));
        this.OkButton = new System.Windows.Forms.Button();
        this._cancelButton = new System.Windows.Forms.Button();
        this._ctrlEventMapper = new Fennorix.Steps.Design.Controls.CtrlEventMapper();
        this._formHelpProvider = new Qframework.Common.Forms.FormHelpProvider();
        this.SuspendLayout();
        // 
        // OkButton
        // 
        resources.ApplyResources(this.OkButton, "OkButton");
        this.OkButton.Name = "OkButton";
        this.OkButton.UseVisualStyleBackColor = true;
        this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
        // 
        // _cancelButton
        // 
        this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        resources.ApplyResources(this._cancelButton, "CancelButton");
        this._cancelButton.Name = "CancelButton";
        this._cancelButton.UseVisualStyleBackColor = true;
        this._cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
        // 
        // _ctrlEventMapper
        // 
        resources.ApplyResources(this._ctrlEventMapper, "_ctrlEventMapper");
        this._ctrlEventMapper.Name = "_ctrlEventMapper";
        // 
        // _formHelpProvider
        // 
        this._formHelpProvider.SpecificHelpFilePath = null;
        // 
        // EventMappingDialog
        // 
        this.AcceptButton = this.OkButton;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = SystemColors.Window;
        this.CancelButton = this._cancelButton;
        this.Controls.Add(this._ctrlEventMapper);
        this.Controls.Add(this._cancelButton);
        this.Controls.Add(this.OkButton);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.HelpButton = true;
        this._formHelpProvider.SetHelpKeyword(this, "$this.HelpFile");
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "SolutionVersionEventEditor";
        this.ShowInTaskbar = false;
        this.Load += new System.EventHandler(this.SolutionVersionTriggerEditor_Load);
        this.ResumeLayout(false);
    }
	#endregion
}
