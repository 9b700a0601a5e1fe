using System.Windows.Forms;

namespace Qframework.Common.Forms
{
    public static class ListViewHelper
    {
        public static void RemoveSelectedItems(ListView listView)
        {
            foreach (ListViewItem item in listView.SelectedItems)
                item.Remove();
        }
    }
}
