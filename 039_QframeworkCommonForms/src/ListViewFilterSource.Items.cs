using System.Collections.Generic;
using System.Windows.Forms;

namespace Qframework.Common.Forms
{
    /// <summary>
    /// Filters the items a list view holds now, a filter key naming a column by its header text.
    /// </summary>
    public partial class ListViewFilterSource : FilterSourceBase
    {
        private readonly List<ListViewItem> items = new List<ListViewItem>();
        private readonly Dictionary<string, int> columnIndexDictionary = new Dictionary<string, int>();

        public ListViewFilterSource(ListView listView)
        {
            foreach (ListViewItem item in listView.Items)
                items.Add(item);
            foreach (ColumnHeader column in listView.Columns)
                columnIndexDictionary[column.Text.Trim()] = column.Index;
        }
    }
}
