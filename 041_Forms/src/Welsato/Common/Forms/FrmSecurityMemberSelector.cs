using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common;

namespace Welsato.Common.Forms
{
    /// <summary>
    /// Finds security members by name through the back end and lets the user pick one, or several
    /// when multiSelect is set; read NewMembers after ShowDialog returns OK.
    /// </summary>
    public class FrmSecurityMemberSelector : Form
    {
        private readonly IBackendActions backendActions;
        private readonly TextBox textBoxName = new TextBox { Location = new Point(12, 12), Size = new Size(330, 20) };
        private readonly Button buttonSearch = new Button { Location = new Point(348, 10), Size = new Size(75, 23), Text = "Search" };
        private readonly ListView listViewMembers = new ListView { Location = new Point(12, 40), Size = new Size(411, 240), View = View.Details, FullRowSelect = true, HideSelection = false };
        private readonly Button buttonAccept = new Button { Location = new Point(267, 290), Size = new Size(75, 23), Text = "OK", DialogResult = DialogResult.OK };
        private readonly Button buttonCancel = new Button { Location = new Point(348, 290), Size = new Size(75, 23), Text = "Cancel", DialogResult = DialogResult.Cancel };

        public FrmSecurityMemberSelector(IBackendActions backendActions, bool multiSelect)
        {
            this.backendActions = backendActions;
            ClientSize = new Size(435, 325);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            // Enter runs a search instead of closing the form. OK still closes the form through
            // its DialogResult.
            AcceptButton = buttonSearch;
            CancelButton = buttonCancel;
            listViewMembers.MultiSelect = multiSelect;
            listViewMembers.Columns.Add("Name", 150);
            listViewMembers.Columns.Add("Description", 150);
            listViewMembers.Columns.Add("Email", 100);
            buttonSearch.Click += (sender, e) => Search();
            // A double-click closes with OK only when a row is selected.
            listViewMembers.DoubleClick += (sender, e) => { if (listViewMembers.SelectedItems.Count > 0) DialogResult = DialogResult.OK; };
            Controls.AddRange(new Control[] { textBoxName, buttonSearch, listViewMembers, buttonAccept, buttonCancel });
        }

        /// <summary>
        /// Search adds only SecurityMemberListViewItem rows, so the cast holds for every selected
        /// item.
        /// </summary>
        public IEnumerable<SimpleSecurityMemberMessage> NewMembers =>
            listViewMembers.SelectedItems.Cast<SecurityMemberListViewItem>().Select(item => item.SecurityMember).ToList();

        private void Search()
        {
            var request = new SecurityMembersListRequest();
            // A blank or whitespace-only name sends no filter, so every member is listed.
            // Otherwise the trimmed text is matched with Contains.
            if (textBoxName.Text.Trim().Length > 0)
            {
                request.FilterName = textBoxName.Text.Trim();
                request.FilterOperator = ListFilterOperator.Contains;
            }
            // Updates are suspended so the list is not redrawn for each row. Clearing the old
            // results also drops the current selection.
            listViewMembers.BeginUpdate();
            listViewMembers.Items.Clear();
            foreach (SecurityMemberMessage.SecurityMemberRow row in backendActions.GetSecurityMembers(request).Rows)
                listViewMembers.Items.Add(new SecurityMemberListViewItem(row));
            listViewMembers.EndUpdate();
        }
    }
}
