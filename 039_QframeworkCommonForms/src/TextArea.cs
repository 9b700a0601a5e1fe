using System.Windows.Forms;

namespace Qframework.Common.Forms
{
    /// <summary>
    /// A multi-line text box with a vertical scroll bar.
    /// </summary>
    public class TextArea : TextBox
    {
        public TextArea()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
        }
    }
}
