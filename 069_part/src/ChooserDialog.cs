/*
 * Hosts a given chooser control in a fixed, non-resizable dialog and closes with OK only when that
 * chooser passes its pre-confirm validation. The chooser's validity events turn the confirm button
 * on and off. Its Confirmed event runs the same validation path as clicking confirm, and cancel
 * closes with Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Fennorix.ComponentIntegration;
using Qframework.Common;
using Qframework.Common.Forms;

public sealed class ChooserDialog : Form {
	private ComponentChooserBase componentChooser;
	private IContainer components;
	private Panel pContent;
	private Button bConfirm;
	private Button bCancel;
	private FormHelpProvider helpProvider;

	public ChooserDialog(ComponentChooserBase componentChooser) {
		this.InitializeComponent();

		this.componentChooser = componentChooser;
		this.componentChooser.ValidityChanged += this.ConfirmButtonState;
		this.componentChooser.Confirmed += this.ConfirmDialog;
        pContent.Controls.Add(this.componentChooser);
        this.componentChooser.Dock = DockStyle.Fill;
        // Confirm starts disabled until the chooser reports a valid selection.
        ConfirmButtonState(this, new EventArgs<bool>(false));
	}

	public ComponentChooserBase GetChooser() {
		return this.componentChooser;
	}
	/// <summary>
	/// Only swaps the reference used by confirm validation; panel hosting and event wiring stay
	/// with the constructor's chooser.
	/// </summary>
	public void SetChooser(ComponentChooserBase componentChooser) {
		this.componentChooser = componentChooser;
	}

	void ConfirmDialog(object sender, EventArgs e) {
		// Sends a chooser-raised confirmation through the button's validation instead of closing
		// directly.
		this.bConfirm_Click(this, e);
	}

	private void ConfirmButtonState(object sender, EventArgs<bool> e) {
		this.bConfirm.Enabled = e.Value;
	}

	private void bCancel_Click(object sender, EventArgs e) {
		this.DialogResult = DialogResult.Cancel;
		this.Close();
	}

	private void bConfirm_Click(object sender, EventArgs e) {
		if ( this.componentChooser.ValidateBeforeConfirm() ) {
            this.DialogResult = DialogResult.OK;
            this.Close();
			return;
		}

		// Resetting to None keeps the dialog open after failed validation so the user can change
		// the choice.
		this.DialogResult = DialogResult.None;
	}

    protected override void Dispose(bool disposing) {
        if ( disposing && (components != null) ) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

	private void InitializeComponent() {
		ComponentResourceManager resources = new ComponentResourceManager(typeof(ChooserDialog));
		this.pContent = new Panel();
		this.bConfirm = new Button();
		this.bCancel = new Button();
		this.helpProvider = new FormHelpProvider();
		this.SuspendLayout();
		// 
		// pContent
		// 
		resources.ApplyResources(this.pContent, ResourceKeys.bfa(386147578));
		this.pContent.Name = ResourceKeys.bfa(386147578);
		// 
		// bConfirm
		// 
		resources.ApplyResources(this.bConfirm, ResourceKeys.bfa(386146948));
		this.bConfirm.Name = ResourceKeys.bfa(386146948);
		this.bConfirm.UseVisualStyleBackColor = true;
		this.bConfirm.Click += new EventHandler(this.bConfirm_Click);
		// 
		// bCancel
		// 
		resources.ApplyResources(this.bCancel, ResourceKeys.bfa(386146965));
		this.bCancel.DialogResult = DialogResult.Cancel;
		this.bCancel.Name = ResourceKeys.bfa(386146965);
		this.bCancel.UseVisualStyleBackColor = true;
		this.bCancel.Click += new EventHandler(this.bCancel_Click);
		// 
		// helpProvider
		// 
		this.helpProvider.SpecificHelpFilePath = null;
		// 
		// ChooserDialog
		// 
		this.AcceptButton = this.bConfirm;
		resources.ApplyResources(this, ResourceKeys.bfa(386152558));
		this.AutoScaleMode = AutoScaleMode.Font;
		this.BackColor = SystemColors.Window;
		this.CancelButton = this.bCancel;
		this.Controls.Add(this.bCancel);
		this.Controls.Add(this.bConfirm);
		this.Controls.Add(this.pContent);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.HelpButton = true;
		this.helpProvider.SetHelpKeyword(this, ResourceKeys.bfa(386147550));
		this.KeyPreview = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = ResourceKeys.bfa(386147471);
		this.ShowInTaskbar = false;
		this.ResumeLayout(false);
	}
}
