/*
 * Form built around a TemplateStageInfo that shows entries in a list view with clickable groups
 * and implements IReadOnlyEnabled. The constructor stores the stage info before
 * InitializeComponent runs, then attaches a ListViewSortManager to the list view. IsReadOnly
 * switches the whole form through FormUtilities.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Qframework.Common.Forms;

public sealed partial class TemplateStageForm : System.Windows.Forms.Form, IReadOnlyEnabled
{
	private bool isReadOnly;
	private Fennorix.Application.Bpm.BusinessLayer.TemplateStageInfo templateStageInfo;
	private Fennorix.BusinessLayer.Messages.Templates.TemplateDataMessage tdm;
	private Fennorix.BusinessLayer.Messages.Templates.DataDomainMessage ddm;
	private Fennorix.BusinessLayer.Messages.Templates.TemplateRoleMessage trm;
	private ListViewSortManager listViewSortManager;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Button btnCancel;
	private System.Windows.Forms.Button btnOK;
	private System.Windows.Forms.Panel pnlSecondary;
	private System.Windows.Forms.Panel pnlControlButton;
	private System.Windows.Forms.Label lblDomains;
	private System.Windows.Forms.Button btnSelectDomain;
	private System.Windows.Forms.Button btnDeleteDomain;
	private System.Windows.Forms.Button btnCreateDomains;
	private ListViewWithClickableGroups lvwLdapEntries;
	private PictureBox picGeneral;
	private System.Windows.Forms.ColumnHeader chName;
	private System.Windows.Forms.ColumnHeader chRoleID;
	private System.Windows.Forms.ColumnHeader chDomain;
	private System.Windows.Forms.CheckBox chbAddUserComments;
	private System.Windows.Forms.ComboBox cmbCommentRole;
	private System.Windows.Forms.Label lblAddCompletionComment;
	private HorizontalLine horizontalLine2;
	private FormHelpProvider formHelpProvider;
	private HorizontalLine horizontalLine1;
	private HorizontalLine horizontalLine3;

	public TemplateStageForm(Fennorix.Application.Bpm.BusinessLayer.TemplateStageInfo templateStageInfo)
	{
		// The stage info is assigned before InitializeComponent, so it is already set while the
		// designer setup runs.
		this.templateStageInfo = templateStageInfo;
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
		// Created after InitializeComponent, since lvwLdapEntries exists only from then on; all
		// three entries passed are ListViewTextSort.
		listViewSortManager = new ListViewSortManager(lvwLdapEntries,
			new Type[]{typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort)});
	}

	/// <summary>
	/// Gets or sets the <see cref="IsReadOnly"/> property.
	/// </summary>
	[Browsable(false)]
	public bool IsReadOnly
	{
		get
		{			
			return isReadOnly;
		}
		set
		{
			isReadOnly = value;
			// Each assignment of true calls MakeFormReadOnly again, even if the form is already
			// read-only; assigning false only updates the flag and makes no call to undo earlier
			// changes.
			if (isReadOnly)
				FormUtilities.MakeFormReadOnly(this);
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
