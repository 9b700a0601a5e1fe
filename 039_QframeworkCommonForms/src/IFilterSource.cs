using System.Collections;
using System.Collections.Generic;

namespace Qframework.Common.Forms
{
    /// <summary>
    /// A source of list items that keeps those whose fields contain the filter's texts, the filter
    /// giving a text for each field name.
    /// </summary>
    public interface IFilterSource
    {
        IEnumerable GetFilteredItems(IDictionary<string, string> filter);
    }
}
