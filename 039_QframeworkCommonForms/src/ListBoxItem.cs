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

        public override string ToString()
        {
            return Text;
        }
    }
}
