/*
 * Form that holds a Guid for a template stage and shows two list views on separate tab pages. The
 * constructor builds the designer controls, stores the Guid, and gives each list view its own
 * ListViewSortManager, so each list keeps its own sort state.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Qframework.Common.Forms;

public sealed partial class RoleSelectionForm : System.Windows.Forms.Form
{
	private System.Guid templateStageId;
    private ListViewSortManager viaRolesSortManager;
    private ListViewSortManager adGroupSortManager;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Button btnCancel;
	private Qframework.Common.Forms.FormHelpProvider formHelpProvider;
    private System.Windows.Forms.TabControl tabPages;
    private System.Windows.Forms.TabPage pgViaRoles;
    private System.Windows.Forms.TabPage pgAdGroups;
    private System.Windows.Forms.Label lblDomains;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ListView lvwVia;
    private System.Windows.Forms.ColumnHeader chRolename;
    private System.Windows.Forms.ListView lvwAd;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.ColumnHeader columnHeader2;
    
    public RoleSelectionForm(System.Guid templateStageId)
	{
		//
		// Required for Windows Form Designer support
		//
        InitializeComponent();
        this.templateStageId = templateStageId;
        // The sort managers are created after InitializeComponent because lvwVia and lvwAd are
        // only instantiated there; the Type array lists ListViewTextSort twice for lvwVia and once
        // for lvwAd.
        this.viaRolesSortManager = new ListViewSortManager(lvwVia, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort) });
        this.adGroupSortManager = new ListViewSortManager(this.lvwAd, new Type[] { typeof(ListViewTextSort) });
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
