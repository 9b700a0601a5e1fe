/*
 * Lazily yields the same ListViewItem objects from items whose subitems match every filter entry
 * that names a known column. Entries with unknown keys set no condition.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Qframework.Common.Forms
{
    public partial class ListViewFilterSource : IFilterSource
    {
        public IEnumerable GetFilteredItems(IDictionary<string, string> filter)
        {
            foreach (ListViewItem item in items)
            {
                bool isValid = true;
                foreach (var target in filter)
                {
                    // The key is trimmed before the lookup, so " Name " finds the column "Name".
                    // An entry naming no mapped column is skipped and does not reject the item.
                    if (columnIndexDictionary.ContainsKey(target.Key.Trim()))
                    {
                        // Both the subitem text and the filter value are trimmed. Unlike the
                        // DataTable source, empty filter text is not skipped here; it is still
                        // passed to StringHelper.Contains.
                        string itemText = item.SubItems[columnIndexDictionary[target.Key.Trim()]].Text.Trim();
                        string filterText = target.Value.Trim();
                        if (!StringHelper.Contains(itemText, filterText, CaseSensitive, AccentSensitive))
                        {
                            isValid = false;
                            break;
                        }
                    }
                }
                if (isValid)
                {
                    yield return item;
                }
            }
        }
    }
}
