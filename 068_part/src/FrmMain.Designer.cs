namespace Fennorix.Application.Bpa
{
    partial class FrmMain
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
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.sessionLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.flowTabs = new System.Windows.Forms.TabControl();
            this.activeTab = new System.Windows.Forms.TabPage();
            this.inactiveTab = new System.Windows.Forms.TabPage();
            this.activeFlowsList = new System.Windows.Forms.ListView();
            this.inactiveFlowsList = new System.Windows.Forms.ListView();
            this.pagePanel = new System.Windows.Forms.FlowLayoutPanel();
            this.previousButton = new System.Windows.Forms.Button();
            this.pageLabel = new System.Windows.Forms.Label();
            this.nextButton = new System.Windows.Forms.Button();
            this.threadsButton = new System.Windows.Forms.Button();
            this.mainMenu.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.helpMenu});
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.TabIndex = 0;
            // 
            // fileMenu
            // 
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitMenuItem});
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Text = "&File";
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // helpMenu
            // 
            this.helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutMenuItem});
            this.helpMenu.Name = "helpMenu";
            this.helpMenu.Text = "&Help";
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.Name = "aboutMenuItem";
            this.aboutMenuItem.Text = "&About";
            this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sessionLabel});
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.TabIndex = 1;
            // 
            // sessionLabel
            // 
            this.sessionLabel.Name = "sessionLabel";
            // 
            // flowTabs: the flows in progress and those on hold
            // 
            this.flowTabs.Controls.Add(this.activeTab);
            this.flowTabs.Controls.Add(this.inactiveTab);
            this.flowTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowTabs.Name = "flowTabs";
            this.flowTabs.SelectedIndexChanged += new System.EventHandler(this.flowTabs_SelectedIndexChanged);
            this.activeTab.Controls.Add(this.activeFlowsList);
            this.activeTab.Name = "activeTab";
            this.activeTab.Text = "In progress";
            this.inactiveTab.Controls.Add(this.inactiveFlowsList);
            this.inactiveTab.Name = "inactiveTab";
            this.inactiveTab.Text = "On hold";
            foreach (System.Windows.Forms.ListView list in new[] { this.activeFlowsList, this.inactiveFlowsList })
            {
                list.Dock = System.Windows.Forms.DockStyle.Fill;
                list.FullRowSelect = true;
                list.MultiSelect = false;
                list.View = System.Windows.Forms.View.Details;
                list.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.flowsList_ColumnClick);
                list.DoubleClick += new System.EventHandler(this.threadsButton_Click);
            }
            // 
            // pagePanel: the page shown, the pages before and after it, the threads of the flow selected
            // 
            this.pagePanel.Controls.AddRange(new System.Windows.Forms.Control[] { this.previousButton, this.pageLabel, this.nextButton, this.threadsButton });
            this.pagePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pagePanel.Height = 32;
            this.pagePanel.Name = "pagePanel";
            this.previousButton.Name = "previousButton";
            this.previousButton.Text = "<";
            this.previousButton.Click += new System.EventHandler(this.previousButton_Click);
            this.pageLabel.AutoSize = true;
            this.pageLabel.Name = "pageLabel";
            this.pageLabel.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.nextButton.Name = "nextButton";
            this.nextButton.Text = ">";
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            this.threadsButton.Name = "threadsButton";
            this.threadsButton.Text = "Threads";
            this.threadsButton.Click += new System.EventHandler(this.threadsButton_Click);
            // 
            // FrmMain
            // 
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Controls.Add(this.flowTabs);
            this.Controls.Add(this.pagePanel);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.mainMenu);
            this.MainMenuStrip = this.mainMenu;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem fileMenu;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpMenu;
        private System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel sessionLabel;
        private System.Windows.Forms.TabControl flowTabs;
        private System.Windows.Forms.TabPage activeTab;
        private System.Windows.Forms.TabPage inactiveTab;
        private System.Windows.Forms.ListView activeFlowsList;
        private System.Windows.Forms.ListView inactiveFlowsList;
        private System.Windows.Forms.FlowLayoutPanel pagePanel;
        private System.Windows.Forms.Button previousButton;
        private System.Windows.Forms.Label pageLabel;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.Button threadsButton;
    }
}
