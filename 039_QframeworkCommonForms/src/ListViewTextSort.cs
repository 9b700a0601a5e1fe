using System;
using System.Collections;
using System.Windows.Forms;

namespace Qframework.Common.Forms
{
    /// <summary>
    /// Orders list view items by the text of one column, ignoring case.
    /// </summary>
    public class ListViewTextSort : IComparer
    {
        public ListViewTextSort(int column, bool ascending)
        {
            Column = column;
            Ascending = ascending;
        }

        public int Column { get; }

        public bool Ascending { get; }

        public int Compare(object x, object y)
        {
            // Compares in the current culture ignoring case, so "apple" and "Apple" are equal. An
            // object that is not a ListViewItem throws InvalidCastException.
            int result = string.Compare(Text((ListViewItem)x), Text((ListViewItem)y), StringComparison.CurrentCultureIgnoreCase);
            return Ascending ? result : -result;
        }

        private string Text(ListViewItem item)
        {
            // An item with fewer columns sorts as empty text.
            return Column < item.SubItems.Count ? item.SubItems[Column].Text : string.Empty;
        }
    }
}
