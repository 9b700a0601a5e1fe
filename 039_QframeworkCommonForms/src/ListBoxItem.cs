namespace Qframework.Common.Forms
{
    /// <summary>
    /// A list or combo box entry that shows a text and carries the value it stands for.
    /// </summary>
    public class ListBoxItem<T>
    {
        public ListBoxItem(string text, T value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }

        public T Value { get; set; }

        /// <summary>
        /// Two entries are equal when they carry equal values, so a list finds an entry by its value.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is ListBoxItem<T> other && Equals(Value, other.Value);
        }

        public override int GetHashCode()
        {
            return Value == null ? 0 : Value.GetHashCode();
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
