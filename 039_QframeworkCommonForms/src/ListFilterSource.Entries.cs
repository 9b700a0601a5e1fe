using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Qframework.Common.Forms
{
    /// <summary>
    /// Filters a list of objects, a filter key naming a property; the builder makes each kept
    /// object's list item.
    /// </summary>
    public partial class ListFilterSource<T> : FilterSourceBase
    {
        private readonly List<T> list;
        private readonly Func<T, ListViewItem> itemBuilder;

        public ListFilterSource(List<T> list, Func<T, ListViewItem> itemBuilder)
        {
            this.list = list;
            this.itemBuilder = itemBuilder;
        }

        private ListViewItem GetListViewItem(T entry)
        {
            return itemBuilder(entry);
        }

        /// <summary>
        /// An empty filter text matches any entry, as in the table source.
        /// </summary>
        private bool IsValid(T entry, IDictionary<string, string> filter)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(entry);
            foreach (var target in filter)
            {
                if (!string.IsNullOrEmpty(target.Value) && !StringHelper.Contains(Convert.ToString(properties[target.Key].GetValue(entry)), target.Value, CaseSensitive, AccentSensitive))
                    return false;
            }
            return true;
        }
    }
}
