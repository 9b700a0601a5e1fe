using System;
using System.Windows.Forms;

using Fennorix.Client.SecurityServices;
using Qframework.Client.Session;

namespace Fennorix.Application.Bpa
{
    /// <summary>
    /// The main window, open while the user's session is. Closing it logs the user off.
    /// </summary>
    public sealed partial class FrmMain : Form
    {
        public FrmMain()
        {
            InitializeComponent();
            Text = AppResources.GetStringResource27();
            sessionLabel.Text = ToolSession.Session.UserName + " (" + ToolSession.Dispatcher.ServerName + ":" + ToolSession.Dispatcher.Port + ")";
        }

        /// <summary>
        /// Ends the program's session, e.g. once the server reports it expired.
        /// </summary>
        public void ForceLogout()
        {
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            SessionActions.LogOffUser();
        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void aboutMenuItem_Click(object sender, EventArgs e)
        {
            using (var about = new AboutForm())
            {
                about.ShowDialog(this);
            }
        }
    }
}
