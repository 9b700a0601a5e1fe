using System;
using System.Windows.Forms;

namespace Qframework.Common.Forms
{
    /// <summary>
    /// A list view item that the tool's lists build and derive from.
    /// </summary>
    [Serializable]
    public class ListViewItemWithEvents : ListViewItem
    {
        public ListViewItemWithEvents()
        {
        }

        public ListViewItemWithEvents(string text)
            : base(text)
        {
        }

        public ListViewItemWithEvents(string[] items, int imageIndex)
            : base(items, imageIndex)
        {
        }

        public ListViewItemWithEvents(string[] items, string imageKey)
            : base(items, imageKey)
        {
        }
    }
}
