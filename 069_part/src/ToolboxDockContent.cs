/*
 * Provides a dockable panel that hosts a single toolbox control and shows docked to the left by
 * default. The pinned flag is stored for callers and nothing in this class reads it.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Qframework.Common;
using Qframework.Common.Forms;
using Qframework.Windows.Docking;
using Fennorix.Windows.Controls;

internal sealed class ToolboxDockContent : DockContent
{
	/// <summary>
	/// Only GetPinned and SetPinned touch this value.
	/// </summary>
	private bool _pinned;
    private IContainer components;
    private Toolbox _toolBox;
    private FormHelpProvider _formHelpProvider;

	public ToolboxDockContent()
	{
	    InitializeComponent();
	}

	public bool GetPinned()
	{
		return _pinned;
	}

	public void SetPinned(bool value)
	{
		_pinned = value;
	}

	public Toolbox GetToolbox()
	{
		return this._toolBox;
	}

	public void ClearToolbox()
	{
		// This empties the toolbox's contents but keeps the same control instance, so references
		// from GetToolbox stay valid.
		this._toolBox.Clear();
	}

    #region Windows Form Designer generated code

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolboxDockContent));
        this._toolBox = new Fennorix.Windows.Controls.Toolbox();
        this._formHelpProvider = new Qframework.Common.Forms.FormHelpProvider();
        this.SuspendLayout();
        // 
        // _toolBox
        // 
        this._toolBox.AllowSelection = false;
        this._toolBox.BackColor = SystemColors.Window;
        this._toolBox.ButtonColor = SystemColors.Window;
        resources.ApplyResources(this._toolBox, "_toolBox");
        this._toolBox.ForeColor = System.Drawing.SystemColors.ControlText;
        this._toolBox.ItemHooverColor = SystemColors.GradientActiveCaption;
        this._toolBox.ItemHoverBorder = System.Windows.Forms.Border3DStyle.Flat;
        this._toolBox.ItemSelectionBorder = System.Windows.Forms.Border3DStyle.Flat;
        this._toolBox.Name = "_toolBox";
        this._toolBox.OpenTabBackColor = System.Drawing.SystemColors.Window;
        this._toolBox.OpenTabForeColor = System.Drawing.SystemColors.ControlText;
        this._toolBox.SelectedTabIndex = 0;
        this._toolBox.SelectionColor = System.Drawing.SystemColors.GradientActiveCaption;
        // 
        // _formHelpProvider
        // 
        this._formHelpProvider.SpecificHelpFilePath = null;
        // 
        // ToolboxDockContent
        // 
        resources.ApplyResources(this, "$this");
        this.Controls.Add(this._toolBox);
        this._formHelpProvider.SetHelpKeyword(this, "$this.HelpFile");
        this.HideOnClose = true;
        this.Image = ((System.Drawing.Image)(LocalizedStrings.GetImage97()));
        this.Name = "StepsToolbox";
        this.ShowHint = Qframework.Windows.Docking.DockState.DockLeft;
        this.ResumeLayout(false);
    }

    #endregion
}
