using System.Windows.Forms;

namespace Qframework.Common.Forms
{
    /// <summary>
    /// Shows the tool's message boxes, all under the caption the program sets once at start.
    /// </summary>
    public static class MessageBoxHelper
    {
        /// <summary>
        /// Null until it is set, and a null caption shows an empty title bar.
        /// </summary>
        public static string MessageBoxCaption { get; set; }

        public static DialogResult Show(string message)
        {
            return MessageBox.Show(message, MessageBoxCaption);
        }

        public static DialogResult ShowWarning(string message)
        {
            return MessageBox.Show(message, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static DialogResult ShowConfirmation(string message)
        {
            // Only Yes or No can come back, because the box offers no Cancel.
            return MessageBox.Show(message, MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static DialogResult ShowError(string message)
        {
            return MessageBox.Show(message, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
