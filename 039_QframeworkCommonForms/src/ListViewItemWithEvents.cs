using System.Windows.Forms;

namespace Qframework.Common.Forms
{
    /// <summary>
    /// A list view item that carries the object it shows.
    /// </summary>
    public class ListViewItemWithEvents<T> : ListViewItemWithEvents
    {
        public ListViewItemWithEvents(string text, T value)
            : base(text)
        {
            Value = value;
        }

        public ListViewItemWithEvents(string[] items, T value, int imageIndex)
            : base(items, imageIndex)
        {
            Value = value;
        }

        public ListViewItemWithEvents(string[] items, T value, string imageKey)
            : base(items, imageKey)
        {
            Value = value;
        }

        /// <summary>
        /// Set only by the constructors, so the item keeps the object it was built with.
        /// </summary>
        public T Value { get; private set; }
    }
}
