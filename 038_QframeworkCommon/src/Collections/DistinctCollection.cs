using System.Collections.Generic;

namespace Qframework.Common.Collections
{
    /// <summary>
    /// The items of a sequence without repeats, in their first order.
    /// </summary>
    public partial class DistinctCollection<T> : List<T>
    {
        public DistinctCollection(IEnumerable<T> items)
        {
            var seen = new HashSet<T>();
            foreach (T item in items)
                if (seen.Add(item))
                    Add(item);
        }

        /// <summary>
        /// The items as text, separated by the separator.
        /// </summary>
        public string Join(string separator)
        {
            return string.Join(separator, this);
        }
    }
}
