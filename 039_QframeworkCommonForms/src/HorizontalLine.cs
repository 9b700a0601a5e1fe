using System.Windows.Forms;

namespace Qframework.Common.Forms
{
    /// <summary>
    /// An etched horizontal line that separates the sections of a form.
    /// </summary>
    public class HorizontalLine : Label
    {
        public HorizontalLine()
        {
            AutoSize = false;
            Height = 2;
            BorderStyle = BorderStyle.Fixed3D;
        }
    }
}
