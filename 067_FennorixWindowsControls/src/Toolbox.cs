using System;
using System.Drawing;
using System.Windows.Forms;
using Fennorix.Windows.Controls.GraphDesign;

namespace Fennorix.Windows.Controls
{
    /// <summary>
    /// The steps toolbox: tabs of shape entries. Activating an entry raises ItemActivate with its summary as Tag.
    /// </summary>
    public class Toolbox : UserControl
    {
        private readonly TreeView _tree = new TreeView();

        public Toolbox()
        {
            _tree.Dock = DockStyle.Fill;
            _tree.BorderStyle = BorderStyle.None;
            _tree.ShowRootLines = false;
            _tree.HideSelection = false;
            _tree.NodeMouseDoubleClick += (s, e) => OnItemActivate(e.Node);
            _tree.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) OnItemActivate(_tree.SelectedNode);
            };
            Controls.Add(_tree);
        }

        public event EventHandler<ToolboxEventArgs> ItemActivate;

        public bool AllowSelection { get; set; }
        public Color ButtonColor { get; set; }
        public Color ItemHooverColor { get; set; }
        public Border3DStyle ItemHoverBorder { get; set; }
        public Border3DStyle ItemSelectionBorder { get; set; }
        public Color OpenTabBackColor { get; set; }
        public Color OpenTabForeColor { get; set; }
        public Color SelectionColor { get; set; }

        public int SelectedTabIndex
        {
            // Tab selected gives its index, item selected gives its tab's index, nothing selected
            // gives 0.
            get { return _tree.SelectedNode?.Parent == null ? (_tree.SelectedNode?.Index ?? 0) : _tree.SelectedNode.Parent.Index; }
            set
            {
                // An index outside the tabs is ignored and the selection stays as it was.
                if (value < 0 || value >= _tree.Nodes.Count) return;
                _tree.Nodes[value].Expand();
                _tree.SelectedNode = _tree.Nodes[value];
            }
        }

        public int AddTab(string caption)
        {
            // The returned index is the one AddItem expects.
            return _tree.Nodes.Add(new TreeNode(caption));
        }

        public int GetTabIndex(string caption)
        {
            foreach (TreeNode node in _tree.Nodes)
                if (node.Text == caption) return node.Index;
            // With duplicate captions the first tab wins; -1 when none matches.
            return -1;
        }

        public void AddItem(ShapeSummary summary, int tabIndex)
        {
            // A tabIndex with no tab throws ArgumentOutOfRangeException.
            _tree.Nodes[tabIndex].Nodes.Add(new TreeNode(summary.ShapeName) { Tag = summary, ToolTipText = summary.Description });
        }

        public void Clear()
        {
            _tree.Nodes.Clear();
        }

        /// <summary>Drops every ItemActivate handler, so a reload does not subscribe twice.</summary>
        public void RemoveItemActivateHandlers()
        {
            ItemActivate = null;
        }

        private void OnItemActivate(TreeNode node)
        {
            // Tab nodes and a null selection are ignored; only item nodes activate.
            if (node?.Parent == null) return;
            ItemActivate?.Invoke(this, new ToolboxEventArgs
            {
                TabCaption = node.Parent.Text,
                TabIndex = node.Parent.Index,
                ItemCaption = node.Text,
                ItemId = (node.Tag as ShapeSummary)?.ShapeKey,
                ItemIndex = node.Index,
                Tag = node.Tag
            });
        }
    }
}
