using System;
using System.Data;
using System.Windows.Forms;

namespace Qframework.Common.Forms
{
    /// <summary>
    /// Filters the rows of a table, a filter key naming a column; the builder makes each kept row's
    /// list item.
    /// </summary>
    public partial class DataTableFilterSource : FilterSourceBase
    {
        private readonly DataTable dataTable;
        private readonly Func<DataRow, ListViewItem> itemBuilder;

        public DataTableFilterSource(DataTable dataTable, Func<DataRow, ListViewItem> itemBuilder)
        {
            this.dataTable = dataTable;
            this.itemBuilder = itemBuilder;
        }

        private ListViewItem GetListViewItem(DataRow row)
        {
            return itemBuilder(row);
        }
    }
}
