using System.Windows.Forms;

namespace Qframework.Common.Forms.WizardUtilities
{
    /// <summary>
    /// One page of a wizard; the wizard shows one page at a time, filling its page area.
    /// </summary>
    public class WizardPage : Panel
    {
        public WizardPage()
        {
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The last page, where the wizard offers Finish instead of Next.
        /// </summary>
        public bool IsFinishPage { get; set; }
    }
}
