using System;
using System.Linq;
using System.Windows.Forms;
using Qframework.Common;
using Qframework.Common.Forms;
using Qframework.Common.Forms.PropertyGridUtilities;

namespace Fennorix.Windows.Controls.GraphDesign.UI
{
    /// <summary>The list of the graph's shapes over a property grid of the selected one(s).</summary>
    public class PropertyGridControl : UserControl
    {
        private readonly ComboBox _items = new ComboBox();
        private readonly PropertyGrid _grid = new PropertyGrid();
        /// <summary>
        /// Set while the list is synced from code, so ItemSelectionChanged fires only for
        /// selections the user makes.
        /// </summary>
        private bool _updating;

        public PropertyGridControl()
        {
            _items.Dock = DockStyle.Top;
            _items.DropDownStyle = ComboBoxStyle.DropDownList;
            _items.SelectedIndexChanged += (s, e) =>
            {
                if (!_updating) ItemSelectionChanged?.Invoke(this, new EventArgs<ListBoxItem>(_items.SelectedItem as ListBoxItem));
            };
            _grid.Dock = DockStyle.Fill;
            _grid.ToolbarVisible = false;
            Controls.Add(_grid);
            // The Fill grid is added before the Top list, so the list is docked first and the grid
            // takes only the space left below it.
            Controls.Add(_items);
        }

        public event EventHandler<EventArgs<ListBoxItem>> ItemSelectionChanged;

        public void SetSelectedObject(PropertyBag bag)
        {
            _grid.SelectedObject = bag;
            // Without the flag, selecting the matching item would raise ItemSelectionChanged back
            // to the caller. A bag that belongs to no listed shape clears the list selection.
            _updating = true;
            _items.SelectedItem = _items.Items.Cast<ListBoxItem>().FirstOrDefault(i => ((Shape)i.Value).PropertyBag == bag);
            _updating = false;
        }

        public void SetSelectedObjects(PropertyBag[] bags)
        {
            // The list selection is left as it is when several shapes are shown.
            _grid.SelectedObjects = bags;
        }

        public void SetReadOnly(bool readOnly)
        {
            _grid.Enabled = !readOnly;
        }

        public void AddItemToList(Shape shape)
        {
            // The label falls back to ShapeName only when Text is null; an empty Text is kept.
            _items.Items.Add(new ListBoxItem(shape.Text ?? shape.ShapeName, shape));
        }

        public void RemoveItemFromList(Shape shape)
        {
            ListBoxItem item = _items.Items.Cast<ListBoxItem>().FirstOrDefault(i => i.Value == shape);
            if (item != null) _items.Items.Remove(item);
        }

        public void ItemPropertyChanged(Shape shape)
        {
            ListBoxItem item = _items.Items.Cast<ListBoxItem>().FirstOrDefault(i => i.Value == shape);
            if (item != null) item.Text = shape.Text ?? shape.ShapeName;
            // The grid is refreshed even when the shape is not in the list.
            _grid.Refresh();
        }

        public void ClearAll()
        {
            _items.Items.Clear();
            _grid.SelectedObject = null;
        }
    }
}
