/*
 * Yields a ListViewItem for each list entry that IsValid accepts against the filter. FindAll
 * matches the whole list when enumeration starts, and entries mapped to null are dropped.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Qframework.Common.Forms
{
    public partial class ListFilterSource<T> : IFilterSource
    {
        public IEnumerable GetFilteredItems(IDictionary<string, string> filter)
        {
            foreach (var item in list.FindAll(entry => IsValid(entry, filter)))
            {
                ListViewItem lvItem = this.GetListViewItem(item);
                if (lvItem != null)
                    yield return lvItem;
            }
        }
    }
}
