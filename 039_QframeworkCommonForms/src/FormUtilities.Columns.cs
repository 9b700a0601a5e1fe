using System.Windows.Forms;

namespace Qframework.Common.Forms
{
    public static partial class FormUtilities
    {
        /// <summary>Shares a list view's client width among its columns, in equal parts.</summary>
        public static void AdjustColumnWidths(ListView listView)
        {
            if (listView.Columns.Count == 0) return;
            int width = listView.ClientSize.Width / listView.Columns.Count;
            foreach (ColumnHeader column in listView.Columns)
            {
                column.Width = width;
            }
        }
    }
}
