/*
 * Shows a modal picker over an organization node tree and, optionally, a second tab listing
 * template data items whose data domain is Guid-typed. The constructor stores the inputs, and the
 * Load handler fills the tree and, when the data tab is still present, the list. OK (button,
 * Enter, or double-click on either view) takes the choice from whichever tab is active, and a tree
 * node must pass ValidateNode before the dialog closes with OK. Callers read SelectedNode or
 * SelectedDatum afterwards, and each stays null unless OK closed the dialog through the matching
 * tab.
 */
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.Common.Forms;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Welsato.Common.Forms
{
    public class FrmPathNodeSelector : Form
    {
        private OrganizationNodeRequestResponse selectedNode;

        private TemplateDataMessage.TemplateDataRow selectedDatum;

        /// <summary>
        /// Null when built with the tree-only constructor; only LoadTemplateData reads it, and that
        /// method is then never called.
        /// </summary>
        private TemplateDataMessage.TemplateDataDataTable templateData;

        private DataDomainMessage.DataDomainDataTable dataDomains;

        private OrganizationNodeRequestResponse nodeTree;

        private IContainer components;

        private TreeView nodesTreeView;

        private Button cancelButton;

        private Button okButton;

        private HorizontalLine nodesHorizontalLine;

        private ImageList nodesImageList;

        private TabControl selectorTabControl;

        private TabPage nodesTabPage;

        private TabPage dataTabPage;

        private ListViewWithClickableGroups dataListView;

        private HorizontalLine dataHorizontalLine;

        private ImageList dataImageList;

        private ColumnHeader nameColumnHeader;

        [Browsable(false)]
        public OrganizationNodeRequestResponse SelectedNode => selectedNode;

        [Browsable(false)]
        public TemplateDataMessage.TemplateDataRow SelectedDatum => selectedDatum;

        public FrmPathNodeSelector(OrganizationNodeRequestResponse nodeTree)
        {
            InitializeComponent();
            this.nodeTree = nodeTree;
            // Drops the data tab at index 1, which makes the Load handler skip LoadTemplateData
            // and keeps SelectedIndex at 0 so OK always reads the tree.
            selectorTabControl.TabPages.RemoveAt(1);
        }

        public FrmPathNodeSelector(OrganizationNodeRequestResponse nodeTree, TemplateDataMessage.TemplateDataDataTable templateData, DataDomainMessage.DataDomainDataTable dataDomains)
        {
            InitializeComponent();
            this.nodeTree = nodeTree;
            this.templateData = templateData;
            this.dataDomains = dataDomains;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            if (selectorTabControl.SelectedIndex == 0)
            {
                // Null when nothing is selected; every node this form adds is an
                // OrganizationTreeNode, so an empty selection is the case this check filters out.
                if (nodesTreeView.SelectedNode is OrganizationTreeNode)
                {
                    OrganizationNodeRequestResponse organizationNodeRequestResponse = ((OrganizationTreeNode)nodesTreeView.SelectedNode).u();
                    // A failed check leaves the dialog open with no result set, so the user can
                    // pick again.
                    if (ValidateNode(organizationNodeRequestResponse))
                    {
                        selectedNode = organizationNodeRequestResponse;
                        base.DialogResult = DialogResult.OK;
                        Close();
                    }
                }
            }
            else if (dataListView.SelectedItems.Count > 0)
            {
                // MultiSelect is off, so index 0 is the single selected item.
                selectedDatum = (dataListView.SelectedItems[0] as ListViewItemWithEvents<TemplateDataMessage.TemplateDataRow>).Value;
                base.DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void FrmPathNodeSelector_Load(object sender, EventArgs e)
        {
            LoadNodeTree();
            // Count is 1 after the tree-only constructor removed the data tab.
            if (selectorTabControl.TabPages.Count > 1)
            {
                LoadTemplateData();
            }
        }

        private void LoadNodeTree()
        {
            try
            {
                nodesTreeView.BeginUpdate();
                // The root is added whatever its Enabled value; only descendants go through
                // IsNodeShown.
                int index = nodesTreeView.Nodes.Add(new OrganizationTreeNode(nodeTree));
                TreeNode treeNode = nodesTreeView.Nodes[index];
                AddSubNodes(treeNode, nodeTree);
                treeNode.Expand();
            }
            finally
            {
                nodesTreeView.EndUpdate();
            }
        }

        private void AddSubNodes(TreeNode parentTreeNode, OrganizationNodeRequestResponse parentNode)
        {
            // Sorts the caller's own SubNodes collection before walking it, so the tree shows
            // children in that sorted order.
            parentNode.SubNodes.Sort();
            foreach (OrganizationNodeRequestResponse subNode in parentNode.SubNodes)
            {
                // A disabled node is skipped together with its whole subtree, even when some of
                // its descendants are enabled.
                if (IsNodeShown(subNode))
                {
                    int index = parentTreeNode.Nodes.Add(new OrganizationTreeNode(subNode));
                    TreeNode treeNode = parentTreeNode.Nodes[index];
                    AddSubNodes(treeNode, subNode);
                    treeNode.Collapse();
                }
            }
        }

        private void LoadTemplateData()
        {
            dataListView.BeginUpdate();
            // The empty filter selects every row; the sort expression starts with the name column.
            foreach (TemplateDataMessage.TemplateDataRow row in templateData.Select(string.Empty, templateData.NameColumn.ColumnName + ResourceLookup.an(796420859)))
            {
                TemplateDataMessage.TemplateDataRow templateDataRow = row;
                DataDomainMessage.DataDomainRow[] array = dataDomains.Select(ResourceLookup.an(796420832) + templateDataRow.DomainId + ResourceLookup.an(796420821)) as DataDomainMessage.DataDomainRow[];
                // Only the first matching domain row is checked; an item is listed when that
                // domain's DataType is exactly "System.Guid", and a row whose domain has no match
                // is left out.
                if (array.Length != 0 && array[0].DataType == typeof(Guid).FullName)
                {
                    ListViewItemWithEvents<TemplateDataMessage.TemplateDataRow> listViewItemWithEvents = new ListViewItemWithEvents<TemplateDataMessage.TemplateDataRow>(templateDataRow.Name, templateDataRow);
                    listViewItemWithEvents.ImageIndex = 0;
                    dataListView.Items.Add(listViewItemWithEvents);
                }
            }
            dataListView.EndUpdate();
        }

        /// <summary>
        /// Accepts only work-queue nodes that pass IsValid; each failing branch shows its own
        /// warning and returns false.
        /// </summary>
        private bool ValidateNode(OrganizationNodeRequestResponse node)
        {
            if (node.IsWorkQueue)
            {
                if (node.IsValid())
                {
                    return true;
                }
                MessageBoxHelper.ShowWarning(LocalizedStrings.ac());
                return false;
            }
            MessageBoxHelper.ShowWarning(LocalizedStrings.ad());
            return false;
        }

        private bool IsNodeShown(OrganizationNodeRequestResponse node)
        {
            return node.Enabled;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Double-click on both the tree and the list is routed to OkButton_Click, and the form's
        /// AcceptButton and CancelButton map Enter and Esc to the OK and Cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FrmPathNodeSelector));
            nodesTreeView = new TreeView();
            nodesImageList = new ImageList(components);
            cancelButton = new Button();
            okButton = new Button();
            nodesHorizontalLine = new HorizontalLine();
            selectorTabControl = new TabControl();
            nodesTabPage = new TabPage();
            dataTabPage = new TabPage();
            dataHorizontalLine = new HorizontalLine();
            dataListView = new ListViewWithClickableGroups();
            nameColumnHeader = new ColumnHeader();
            dataImageList = new ImageList(components);
            selectorTabControl.SuspendLayout();
            nodesTabPage.SuspendLayout();
            dataTabPage.SuspendLayout();
            SuspendLayout();
            componentResourceManager.ApplyResources(nodesTreeView, ResourceLookup.an(796420829));
            nodesTreeView.HideSelection = false;
            nodesTreeView.ImageList = nodesImageList;
            nodesTreeView.Name = ResourceLookup.an(796420829);
            nodesTreeView.ShowNodeToolTips = true;
            nodesTreeView.DoubleClick += OkButton_Click;
            nodesImageList.ImageStream = (ImageListStreamer)componentResourceManager.GetObject(ResourceLookup.an(796419377));
            nodesImageList.TransparentColor = System.Drawing.Color.Transparent;
            nodesImageList.Images.SetKeyName(0, ResourceLookup.an(796421976));
            nodesImageList.Images.SetKeyName(1, ResourceLookup.an(796422074));
            componentResourceManager.ApplyResources(cancelButton, ResourceLookup.an(796421621));
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Name = ResourceLookup.an(796421621);
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += CancelButton_Click;
            componentResourceManager.ApplyResources(okButton, ResourceLookup.an(796421649));
            okButton.Name = ResourceLookup.an(796421649);
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += OkButton_Click;
            componentResourceManager.ApplyResources(nodesHorizontalLine, ResourceLookup.an(796422021));
            nodesHorizontalLine.Name = ResourceLookup.an(796422021);
            selectorTabControl.Controls.Add(nodesTabPage);
            selectorTabControl.Controls.Add(dataTabPage);
            componentResourceManager.ApplyResources(selectorTabControl, ResourceLookup.an(796421195));
            selectorTabControl.Name = ResourceLookup.an(796421195);
            selectorTabControl.SelectedIndex = 0;
            nodesTabPage.Controls.Add(nodesTreeView);
            nodesTabPage.Controls.Add(nodesHorizontalLine);
            componentResourceManager.ApplyResources(nodesTabPage, ResourceLookup.an(796419344));
            nodesTabPage.Name = ResourceLookup.an(796419344);
            nodesTabPage.UseVisualStyleBackColor = true;
            dataTabPage.Controls.Add(dataHorizontalLine);
            dataTabPage.Controls.Add(dataListView);
            componentResourceManager.ApplyResources(dataTabPage, ResourceLookup.an(796419330));
            dataTabPage.Name = ResourceLookup.an(796419330);
            dataTabPage.UseVisualStyleBackColor = true;
            componentResourceManager.ApplyResources(dataHorizontalLine, ResourceLookup.an(796422035));
            dataHorizontalLine.Name = ResourceLookup.an(796422035);
            componentResourceManager.ApplyResources(dataListView, ResourceLookup.an(796419340));
            dataListView.ClickedGroup = null;
            dataListView.Columns.AddRange(new ColumnHeader[1]
            {
                nameColumnHeader
            });
            dataListView.EnabledCheckBoxes = true;
            dataListView.FullRowSelect = true;
            dataListView.HeaderStyle = ColumnHeaderStyle.None;
            dataListView.HideSelection = false;
            dataListView.LargeImageList = dataImageList;
            dataListView.MultiSelect = false;
            dataListView.Name = ResourceLookup.an(796419340);
            dataListView.ShowGroups = false;
            dataListView.SmallImageList = dataImageList;
            dataListView.UseCompatibleStateImageBehavior = false;
            dataListView.View = View.Details;
            dataListView.DoubleClick += OkButton_Click;
            componentResourceManager.ApplyResources(nameColumnHeader, ResourceLookup.an(796421420));
            dataImageList.ImageStream = (ImageListStreamer)componentResourceManager.GetObject(ResourceLookup.an(796419425));
            dataImageList.TransparentColor = System.Drawing.Color.Transparent;
            dataImageList.Images.SetKeyName(0, ResourceLookup.an(796419393));
            base.AcceptButton = okButton;
            componentResourceManager.ApplyResources(this, ResourceLookup.an(796421605));
            base.AutoScaleMode = AutoScaleMode.Font;
            base.BackColor = System.Drawing.SystemColors.Window;
            base.CancelButton = cancelButton;
            base.Controls.Add(selectorTabControl);
            base.Controls.Add(cancelButton);
            base.Controls.Add(okButton);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.HelpButton = true;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = ResourceLookup.an(796419516);
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            Load += FrmPathNodeSelector_Load;
            selectorTabControl.ResumeLayout(false);
            nodesTabPage.ResumeLayout(false);
            dataTabPage.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
