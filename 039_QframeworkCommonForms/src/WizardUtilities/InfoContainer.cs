/*
 * A panel that fills its parent and docks a 32-pixel label at its top, whose bold text is the page
 * title that PageTitle reads and sets.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Qframework.Common.Forms.WizardUtilities
{
    /// <summary>
    /// The content of a wizard page under a bold title.
    /// </summary>
    public class InfoContainer : Panel
    {
        private readonly Label titleLabel = new Label { Dock = DockStyle.Top, Height = 32 };

        public InfoContainer()
        {
            Dock = DockStyle.Fill;
            // The bold font is built from the panel's font once, here, so a later change to the
            // panel's font does not reach the title.
            titleLabel.Font = new Font(Font, FontStyle.Bold);
            Controls.Add(titleLabel);
        }

        public string PageTitle
        {
            get { return titleLabel.Text; }
            set { titleLabel.Text = value; }
        }
    }
}
