using System.Windows.Forms;

namespace Qframework.Common.Forms
{
    /// <summary>
    /// A list view that remembers the group last clicked, and whose check boxes can be locked.
    /// </summary>
    public class ListViewWithClickableGroups : ListView
    {
        public ListViewWithClickableGroups()
        {
            EnabledCheckBoxes = true;
        }

        /// <summary>
        /// The group of the item last clicked; null when that item has none.
        /// </summary>
        public ListViewGroup ClickedGroup { get; set; }

        /// <summary>
        /// False keeps every check box as it is.
        /// </summary>
        public bool EnabledCheckBoxes { get; set; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            ListViewItem item = GetItemAt(e.X, e.Y);
            ClickedGroup = item != null ? item.Group : null;
            base.OnMouseDown(e);
        }

        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            if (!EnabledCheckBoxes)
                ice.NewValue = ice.CurrentValue;
            base.OnItemCheck(ice);
        }
    }
}
