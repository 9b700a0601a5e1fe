using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Fennorix.Application.Bpa.BusinessLayer.Interfaces;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.Common;
using Qframework.Common.Forms;
using Qframework.Common;

/// <summary>
/// Window where the user can see the refused operations.
/// </summary>
public sealed partial class FlowThreadsForm : Form
{
    private IBpaActions bpaServiceProvider;

    private Guid flowId;
    private Guid tenantId;

    /// <summary>
    /// Creates a new instance of the Refused Operations window.
    /// </summary>
    /// <param name="bpaServiceProvider">The remote provider.</param>
    /// <param name="fId">The flow id.</param>
    /// <param name="fThreads">All the threads for this flow.</param>
    /// <param name="tId">The tenant id.</param>
    public FlowThreadsForm(IBpaActions bpaServiceProvider, Guid tId, Guid fId, List<FlowThreadMessage> fThreads)
        : this()
    {
        this.bpaServiceProvider = bpaServiceProvider;
        this.flowId = fId;
        this.tenantId = tId;

        // Fills the list before the widths are adjusted, so the columns are sized against the
        // loaded rows.
        DisplayThreads(fThreads);
        // Adjust column widths so that headers are visible
        FormUtilities.AdjustColumnWidths(ThreadsListView);
    }


    /// <summary>
    /// Displays the specified threads in the list.
    /// </summary>
    private void DisplayThreads(List<FlowThreadMessage> threads)
    {
        // EndUpdate sits in finally so a failure while building rows does not leave the list with
        // redrawing suspended.
        try
        {
            ThreadsListView.BeginUpdate();
            ThreadsListView.Items.Clear();

            foreach (FlowThreadMessage thread in threads)
            {
                // Each item keeps its FlowThreadMessage so that later selection handlers can read
                // the thread id and status.
                ListViewItemWithEvents<FlowThreadMessage> newItem = new ListViewItemWithEvents<FlowThreadMessage>(
                    new string[]
                        {
                            thread.CurrentStep.FlowStepName,
                            thread.CurrentStep.FlowStepDescription, 
                            GlobalizationHelper.GetFriendlyName(thread.ThreadStatus, Fennorix.Common.Properties.Resources.ResourceManager),
                            thread.ErrorMessage
                        }, 
                    thread, 
                    GetImageIndexForThreadStatus(thread.ThreadStatus));
                ThreadsListView.Items.Add(newItem);
            }
        }
        finally
        {
            ThreadsListView.EndUpdate();
        }
    }


    /// <summary>
    /// Gets the imageindex for the specified threadstatus.
    /// </summary>
    /// <param name="threadStatus">The status of the thread for which to get the imageindex.</param>
    /// <returns>the imageindex for the specified threadstatus.</returns>
    private int GetImageIndexForThreadStatus (ThreadStatus threadStatus)
    {
        // The returned indices refer to the designer ImageList order: 0 Normal, 1 Warning, 2
        // Completed, 3 SuspendedNonBlocking, 4 SuspendedBlocking. Any status not listed returns
        // -1, which shows no image.
        switch (threadStatus)
        {
            case ThreadStatus.Cancelled:
            case ThreadStatus.Waiting:
            case ThreadStatus.CheckPointTreatment:
                return 0;
            case ThreadStatus.OnHold:
                return 1;
            case ThreadStatus.OnError:
                return 4;
            case ThreadStatus.Completed:
                return 2;
            case ThreadStatus.WaitingEvents:
                return 3;
            default:
                return -1;
        }
    }


    #region Events

    /// <summary>
    /// Adjusts the columnwidth when the ListView width has changed
    /// </summary>
    /// <param name="sender">The object that raises the event</param>
    /// <param name="e">Contains information related to the event</param>
    private void ThreadsListView_SizeChanged(object sender, System.EventArgs e)
    {
        FormUtilities.AdjustColumnWidths(ThreadsListView);
    }

    /// <summary>
    /// Closes the Refused Operations window.
    /// </summary>
    /// <param name="sender">The object that raises the event.</param>
    /// <param name="e">Contains information related to the event.</param>
    private void CloseButton_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Retries all the selected refused operations.
    /// </summary>
    /// <param name="sender">The object that raises the event.</param>
    /// <param name="e">Contains information related to the event.</param>
    private void RetryContextMenu_Click(object sender, EventArgs e)
    {
        PerformOperationOnThreads(ThreadOperationType.Retry);
    }

    /// <summary>
    /// Puts a refused operation on hold.
    /// </summary>
    /// <param name="sender">The object that raises the event.</param>
    /// <param name="e">Contains information related to the event.</param>
    private void OnHoldContextMenu_Click(object sender, EventArgs e)
    {
        PerformOperationOnThreads(ThreadOperationType.Hold);
    }


    /// <summary>
    /// Fills a list with the different selected refused operations
    /// </summary>
    /// <returns>The list for the different selected refused operations</returns>
    private List<FlowThreadRequest> GetSelectedRefusedOperations()
    {
        List<FlowThreadRequest> request = new List<FlowThreadRequest>();
        foreach (ListViewItemWithEvents<FlowThreadMessage> itemWithEvents in ThreadsListView.SelectedItems)
        {
            // Every request carries this form's flow id together with the selected thread's id.
            request.Add(new FlowThreadRequest(flowId, itemWithEvents.Value.Id));
        }
        return request;
    }


    /// <summary>
    /// Sends a request to the remote action provider and displays the refused operations.
    /// </summary>
    /// <param name="threadOperationType">The operation to perform on the selected threads.</param>
    private void PerformOperationOnThreads(ThreadOperationType threadOperationType)
    {
        using (WaitCursor wc = new WaitCursor())
        {
            try
            {
                // All selected threads go in one request, tagged with the tenant and the chosen
                // operation.
                bpaServiceProvider.PerformOperationOnThreads(new ThreadOperationRequest(tenantId, threadOperationType, GetSelectedRefusedOperations()));
            }
            finally
            {
                // The list is reloaded in finally, so it shows the server state even when the
                // operation fails. The exception still propagates after the reload.
                DisplayThreads(bpaServiceProvider.GetFlowThreads(new FlowRequest(flowId)));
            }

        }
    }


    /// <summary>
    /// Makes sure the context menu can only be opened with the selected operations.
    /// </summary>
    /// <param name="sender">The object that raises the event.</param>
    /// <param name="e">Contains information related to the event.</param>
    private void RefusedOperationsContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // Nothing is selected, so the menu is not shown at all.
        if (ThreadsListView.SelectedIndices.Count == 0)
        {
            e.Cancel = true;
            return;
        }

        // Retry stays enabled only when every selected thread is Cancelled, OnHold or Completed;
        // one other status disables it for this opening. Hold is never disabled.
        foreach (int selectedIndex in ThreadsListView.SelectedIndices)
        {
            switch (((ListViewItemWithEvents<FlowThreadMessage>)ThreadsListView.Items[selectedIndex]).Value.ThreadStatus)
            {
                case ThreadStatus.Cancelled:
                case ThreadStatus.OnHold:
                case ThreadStatus.Completed:
                    break;
                default:
                    RetryContextMenu.Enabled = false;
                    break;
            }
        }
    }


    /// <summary>
    /// Enables the retry button again after closing the context menu
    /// </summary>
    /// <param name="sender">The object that raises the event.</param>
    /// <param name="e">Contains information related to the event.</param>
    private void RefusedOperationsContextMenu_Closing (Object sender, ToolStripDropDownClosingEventArgs e)
    {
        // Opening only ever disables Retry, so it must be re-enabled here or it would stay
        // disabled for the next opening.
        RetryContextMenu.Enabled = true;
    }

    #endregion
}
