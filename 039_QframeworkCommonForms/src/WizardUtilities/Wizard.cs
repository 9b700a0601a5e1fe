using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Qframework.Common.Forms.Properties;

namespace Qframework.Common.Forms.WizardUtilities
{
    /// <summary>
    /// Walks its pages one by one with Back and Next; the last page offers Finish, which closes
    /// the form. Cancel closes the form at any page.
    /// </summary>
    public class Wizard : UserControl
    {
        private readonly Panel pageArea = new Panel { Dock = DockStyle.Fill };
        private readonly Panel buttonBar = new Panel { Dock = DockStyle.Bottom, Height = 44 };
        private readonly Button backButton = new Button { Text = "< Back", Width = 80 };
        private readonly Button nextButton = new Button { Text = "Next >", Width = 80 };
        private readonly Button cancelButton = new Button { Text = Resources.Cancel, Width = 80 };
        /// <summary>
        /// Stays -1 until a page is shown, and SelectedPage is null until then.
        /// </summary>
        private int selectedIndex = -1;

        public Wizard()
        {
            Controls.Add(pageArea);
            // Added after the fill panel because docking starts from the last added control. The
            // bottom bar takes its height first and the page area gets the rest.
            Controls.Add(buttonBar);
            buttonBar.Controls.AddRange(new Control[] { backButton, nextButton, cancelButton });
            buttonBar.Resize += (sender, e) => LayoutButtons();
            // Back would throw on the first page, but the setter disables the button there.
            backButton.Click += (sender, e) => SelectedIndex--;
            nextButton.Click += (sender, e) => Next();
            cancelButton.Click += (sender, e) => FindForm()?.Close();
            LayoutButtons();
        }

        public List<WizardPage> Pages { get; } = new List<WizardPage>();

        /// <summary>
        /// Raised after a page is shown.
        /// </summary>
        public event EventHandler PageChanged;

        /// <summary>
        /// Raised when Finish is pressed, before the form closes.
        /// </summary>
        public event EventHandler Finish;

        public WizardPage SelectedPage
        {
            get { return selectedIndex < 0 ? null : Pages[selectedIndex]; }
            // A page not in Pages gives -1, which throws ArgumentOutOfRangeException.
            set { SelectedIndex = Pages.IndexOf(value); }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (Pages.Count == 0)
                    throw new InvalidOperationException(Resources.NoWizardPages);
                if (value < 0 || value >= Pages.Count)
                    throw new ArgumentOutOfRangeException(nameof(value), Resources.IncorrectPageIndex);
                selectedIndex = value;
                // Only the selected page is a child of the page area, and the other pages are
                // removed rather than hidden.
                pageArea.Controls.Clear();
                pageArea.Controls.Add(Pages[value]);
                BackEnabled = value > 0;
                // Next is enabled again on every change, and a PageChanged handler can disable it
                // for the new page.
                NextEnabled = true;
                nextButton.Text = Pages[value].IsFinishPage ? "Finish" : "Next >";
                PageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool BackEnabled
        {
            get { return backButton.Enabled; }
            set { backButton.Enabled = value; }
        }

        public bool NextEnabled
        {
            get { return nextButton.Enabled; }
            set { nextButton.Enabled = value; }
        }

        public bool CancelEnabled
        {
            get { return cancelButton.Enabled; }
            set { cancelButton.Enabled = value; }
        }

        /// <summary>
        /// Shows the first page once the wizard is on screen.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // A page chosen before load is kept. With no pages, this throws
            // InvalidOperationException.
            if (selectedIndex < 0)
                SelectedIndex = 0;
        }

        private void Next()
        {
            // On a finish page, Finish is raised before the form closes, so its handlers still see
            // that page as selected.
            if (SelectedPage.IsFinishPage)
            {
                Finish?.Invoke(this, EventArgs.Empty);
                FindForm()?.Close();
            }
            else
            {
                // Moving past a last page that is not a finish page throws
                // ArgumentOutOfRangeException.
                SelectedIndex++;
            }
        }

        private void LayoutButtons()
        {
            // Buttons are right-aligned with a 12 pixel margin and 6 pixels between them. With 80
            // pixel buttons, Cancel starts at width - 98, Next at width - 184 and Back at width -
            // 270.
            int x = buttonBar.Width - 12;
            foreach (Button button in new[] { cancelButton, nextButton, backButton })
            {
                x -= button.Width + 6;
                button.Location = new System.Drawing.Point(x, 10);
            }
        }
    }
}
