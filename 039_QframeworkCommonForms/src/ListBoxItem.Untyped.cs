namespace Qframework.Common.Forms
{
    /// <summary>A list entry that shows a text and carries the object it stands for, of any type.</summary>
    public class ListBoxItem
    {
        public ListBoxItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }

        public object Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
