/*
 * Lazily yields a ListViewItem for each row of dataTable whose columns pass every non-empty filter
 * entry, where each filter key names a column. Rows that GetListViewItem maps to null are left
 * out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Qframework.Common.Forms
{
    public partial class DataTableFilterSource : IFilterSource
    {
        public IEnumerable GetFilteredItems(IDictionary<string, string> filter)
        {
            DataRow[] rows = dataTable.Select();
            for (int i = 0; i < rows.Length; i++)
            {
                DataRow row = rows[i];
                bool isValid = true;
                foreach (var key in filter.Keys)
                {
                    string text = filter[key];
                    // Null or empty filter text sets no condition and the column is not read.
                    // Otherwise the cell, turned into text by Convert.ToString, is tested with
                    // StringHelper.Contains, and the first miss rejects the row.
                    if (!string.IsNullOrEmpty(text) && !StringHelper.Contains(Convert.ToString(row[key]), text, CaseSensitive, AccentSensitive))
                    {
                        isValid = false;
                        break;
                    }
                }
                if (!isValid)
                    continue;

                // A row that passes can still be dropped here if it maps to null.
                ListViewItem item = this.GetListViewItem(row);
                if (item != null)
                    yield return item;
            }
        }
    }
}
