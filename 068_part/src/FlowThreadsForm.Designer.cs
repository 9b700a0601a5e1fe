sealed partial class FlowThreadsForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlowThreadsForm));
        ThreadsListView = new System.Windows.Forms.ListView();
        StepNameColumnHeader = new System.Windows.Forms.ColumnHeader();
        StepDescriptionColumnHeader = new System.Windows.Forms.ColumnHeader();
        ThreadStatusColumnHeader = new System.Windows.Forms.ColumnHeader();
        ErrorMessageColumnHeader = new System.Windows.Forms.ColumnHeader();
        RefusedOperationsContextMenu = new System.Windows.Forms.ContextMenuStrip(components);
        RetryContextMenu = new System.Windows.Forms.ToolStripMenuItem();
        OnHoldContextMenu = new System.Windows.Forms.ToolStripMenuItem();
        ImageList = new System.Windows.Forms.ImageList(components);
        CloseButton = new System.Windows.Forms.Button();
        HelpProvider = new Qframework.Common.Forms.FormHelpProvider();
        RefusedOperationsContextMenu.SuspendLayout();
        SuspendLayout();
        // 
        // ThreadsListView
        // 
        resources.ApplyResources(ThreadsListView, "ThreadsListView");
        ThreadsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        StepNameColumnHeader,
        StepDescriptionColumnHeader,
        ThreadStatusColumnHeader,
        ErrorMessageColumnHeader});
        ThreadsListView.ContextMenuStrip = RefusedOperationsContextMenu;
        ThreadsListView.FullRowSelect = true;
        HelpProvider.SetHelpKeyword(ThreadsListView, "Pe_list.htm#13");
        ThreadsListView.Name = "ThreadsListView";
        ThreadsListView.SmallImageList = ImageList;
        ThreadsListView.UseCompatibleStateImageBehavior = false;
        ThreadsListView.View = System.Windows.Forms.View.Details;
        // 
        // StepNameColumnHeader
        // 
        resources.ApplyResources(StepNameColumnHeader, "StepNameColumnHeader");
        // 
        // StepDescriptionColumnHeader
        // 
        resources.ApplyResources(StepDescriptionColumnHeader, "StepDescriptionColumnHeader");
        // 
        // ThreadStatusColumnHeader
        // 
        resources.ApplyResources(ThreadStatusColumnHeader, "ThreadStatusColumnHeader");
        // 
        // ErrorMessageColumnHeader
        // 
        resources.ApplyResources(ErrorMessageColumnHeader, "ErrorMessageColumnHeader");
        // 
        // RefusedOperationsContextMenu
        // 
        RefusedOperationsContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        RetryContextMenu,
        OnHoldContextMenu});
        RefusedOperationsContextMenu.Name = "RefusedOperationsContextMenu";
        resources.ApplyResources(RefusedOperationsContextMenu, "RefusedOperationsContextMenu");
        RefusedOperationsContextMenu.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(RefusedOperationsContextMenu_Closing);
        RefusedOperationsContextMenu.Opening += new System.ComponentModel.CancelEventHandler(RefusedOperationsContextMenu_Opening);
        // 
        // RetryContextMenu
        // 
        RetryContextMenu.Image = AppResources.GetBitmapResource17();
        RetryContextMenu.Name = "RetryContextMenu";
        resources.ApplyResources(RetryContextMenu, "RetryContextMenu");
        RetryContextMenu.Click += new System.EventHandler(RetryContextMenu_Click);
        // 
        // OnHoldContextMenu
        // 
        OnHoldContextMenu.Image = AppResources.GetBitmapResource20();
        OnHoldContextMenu.Name = "OnHoldContextMenu";
        resources.ApplyResources(OnHoldContextMenu, "OnHoldContextMenu");
        OnHoldContextMenu.Click += new System.EventHandler(OnHoldContextMenu_Click);
        // 
        // ImageList
        // 
        ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
        ImageList.TransparentColor = System.Drawing.Color.Transparent;
        ImageList.Images.SetKeyName(0, "Normal.ico");
        ImageList.Images.SetKeyName(1, "Warning.ico");
        ImageList.Images.SetKeyName(2, "Completed.ico");
        ImageList.Images.SetKeyName(3, "SuspendedNonBlocking.ico");
        ImageList.Images.SetKeyName(4, "SuspendedBlocking.ico");
        // 
        // CloseButton
        // 
        resources.ApplyResources(CloseButton, "CloseButton");
        CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        CloseButton.Name = "CloseButton";
        CloseButton.UseVisualStyleBackColor = true;
        CloseButton.Click += new System.EventHandler(CloseButton_Click);
        // 
        // HelpProvider
        // 
        HelpProvider.SpecificHelpFilePath = null;
        // 
        // FlowThreadsForm
        // 
        resources.ApplyResources(this, "$this");
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        BackColor = System.Drawing.SystemColors.Window;
        CancelButton = CloseButton;
        Controls.Add(CloseButton);
        Controls.Add(ThreadsListView);
        MinimizeBox = false;
        Name = "FrmRefusedOperations";
        ShowIcon = false;
        ShowInTaskbar = false;
        SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
        RefusedOperationsContextMenu.ResumeLayout(false);
        ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.ListView ThreadsListView;
    private System.Windows.Forms.Button CloseButton;
    private System.Windows.Forms.ColumnHeader StepNameColumnHeader;
    private System.Windows.Forms.ColumnHeader StepDescriptionColumnHeader;
    private System.Windows.Forms.ColumnHeader ThreadStatusColumnHeader;
    private System.Windows.Forms.ColumnHeader ErrorMessageColumnHeader;
    private System.Windows.Forms.ContextMenuStrip RefusedOperationsContextMenu;
    private System.Windows.Forms.ToolStripMenuItem RetryContextMenu;
    private System.Windows.Forms.ToolStripMenuItem OnHoldContextMenu;
    private System.Windows.Forms.ImageList ImageList;
    private Qframework.Common.Forms.FormHelpProvider HelpProvider;


}
