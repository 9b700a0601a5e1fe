using System;
using System.Windows.Forms;

namespace Qframework.Common.Forms
{
    /// <summary>
    /// Sorts a list view when a column header is clicked, with the comparer type given for that
    /// column (built from the column index and the direction); a second click reverses the order.
    /// </summary>
    public class ListViewSortManager
    {
        private readonly ListView listView;
        private readonly Type[] comparerTypes;
        private int sortColumn = -1;
        private bool ascending = true;

        public ListViewSortManager(ListView listView, Type[] comparerTypes)
        {
            this.listView = listView;
            this.comparerTypes = comparerTypes;
            listView.ColumnClick += (sender, e) => Sort(e.Column);
        }

        public void Sort(int column)
        {
            if (column >= comparerTypes.Length || comparerTypes[column] == null)
                return;
            ascending = column != sortColumn || !ascending;
            sortColumn = column;
            listView.ListViewItemSorter = (System.Collections.IComparer)Activator.CreateInstance(comparerTypes[column], column, ascending);
            listView.Sort();
        }
    }
}
