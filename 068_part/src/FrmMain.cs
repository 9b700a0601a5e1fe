using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Fennorix.Application.Bpa.BusinessLayer;
using Fennorix.Application.Bpa.BusinessLayer.Interfaces;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Client.SecurityServices;
using Fennorix.Common;
using Qframework.Client.Session;
using Qframework.Common;

namespace Fennorix.Application.Bpa
{
    /// <summary>
    /// The main window, open while the user's session is: the flows in progress and those on hold,
    /// a page at a time; a flow's threads open from its row. Closing it logs the user off.
    /// </summary>
    public sealed partial class FrmMain : Form
    {
        /// <summary>
        /// Rows per page. The page label and the previous and next buttons are all derived from it.
        /// </summary>
        private const int PageSize = 20;

        private readonly IBpaActions actions = new BpaActions();

        /// <summary>
        /// Index 0 serves the in-progress tab and 1 the on-hold tab, matching the order of
        /// flowTabs' pages. Each tab keeps its own sort.
        /// </summary>
        private readonly SortableListBase[] lists = { new ActiveFlowListSettings(), new InactiveFlowListSettings() };

        /// <summary>
        /// Pages count from 1 and are kept per tab, so switching tabs returns to the page last
        /// shown there.
        /// </summary>
        private readonly int[] pages = { 1, 1 };

        public FrmMain()
        {
            InitializeComponent();
            Text = AppResources.GetStringResource27();
            sessionLabel.Text = ToolSession.Session.UserName + " (" + ToolSession.Dispatcher.ServerName + ":" + ToolSession.Dispatcher.Port + ")";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ShowFlows();
        }

        private ListView FlowsList
        {
            get { return flowTabs.SelectedIndex == 0 ? activeFlowsList : inactiveFlowsList; }
        }

        /// <summary>
        /// Shows the page of the list of the tab selected.
        /// </summary>
        private void ShowFlows()
        {
            int index = flowTabs.SelectedIndex;
            List<ListColumnType> columns = lists[index].GetDefaultColumns();
            List<Flow> flows = lists[index].GetFlows(actions, PageRange.ForPage(pages[index], PageSize));
            ListView view = FlowsList;
            view.BeginUpdate();
            view.Columns.Clear();
            view.Items.Clear();
            foreach (ListColumnType column in columns)
                view.Columns.Add(GlobalizationHelper.GetFriendlyName(column, Fennorix.Common.Properties.Resources.ResourceManager), 110);
            foreach (Flow flow in flows)
                view.Items.Add(new FlowListViewItem(flow, columns));
            view.EndUpdate();
            int total = lists[index].GetTotalElements();
            // The page count rounds up and is at least 1: 45 flows make 3 pages, and 0 flows still
            // show "1 / 1 (0)".
            pageLabel.Text = pages[index] + " / " + Math.Max(1, (total + PageSize - 1) / PageSize) + " (" + total + ")";
            previousButton.Enabled = pages[index] > 1;
            // Enabled while flows remain past this page. On page 2 of 45 flows, 2 * 20 = 40 < 45,
            // so page 3 can be reached.
            nextButton.Enabled = pages[index] * PageSize < total;
        }

        private void flowTabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowFlows();
        }

        private void flowsList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // e.Column indexes the default columns, the same list ShowFlows built the headers
            // from, in the same order.
            lists[flowTabs.SelectedIndex].SortBy(lists[flowTabs.SelectedIndex].GetDefaultColumns()[e.Column]);
            ShowFlows();
        }

        private void previousButton_Click(object sender, EventArgs e)
        {
            // Never goes below 1, because the button is disabled on page 1.
            pages[flowTabs.SelectedIndex]--;
            ShowFlows();
        }

        private void nextButton_Click(object sender, EventArgs e)
        {
            pages[flowTabs.SelectedIndex]++;
            ShowFlows();
        }

        /// <summary>
        /// Opens the threads of the flow selected; the lists show the flows as they are after.
        /// </summary>
        private void threadsButton_Click(object sender, EventArgs e)
        {
            // Double-clicking a list also lands here, possibly with no row selected.
            if (FlowsList.SelectedItems.Count == 0)
                return;
            Guid flowId = ((FlowListViewItem)FlowsList.SelectedItems[0]).GetFlow().Id;
            using (var threads = new FlowThreadsForm(actions, ToolSession.Session.TenantId, flowId, actions.GetFlowThreads(new FlowRequest(flowId))))
            {
                threads.ShowDialog(this);
            }
            // Reloaded after the dialog closes, since the flow may have changed while it was open.
            ShowFlows();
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
            // Logs off after the window has closed, whether by Exit, the close box or ForceLogout.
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
