using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Fennorix.Application.Bpa.BusinessLayer;
using Qframework.Common.ExtensionMethods;
using Fennorix.Common.ExtensionMethods;
using Qframework.Common;
using Fennorix.Common;

/// <summary>
/// List view item for <see cref="Flow"/>.
/// <para>It provides helper methods to display flow values in list view item.</para>
/// </summary>
[Serializable]
public sealed partial class FlowListViewItem : ListViewItem
{
    private Flow flow;

    /// <summary>
    /// Creates new instance of <see cref="FlowListViewItem"/> using <see cref="Flow"/>.
    /// </summary>
    /// <param name="flow">The flow to display.</param>
    /// <param name="availableColumns">The columns to display.</param>
    public FlowListViewItem(Flow flow, List<ListColumnType> availableColumns)
    {
        // The flow is stored before any column text is read.
        SetFlow(flow);

        // The first column fills the item's own Name and Text; every later column becomes a
        // sub-item in the same order as availableColumns.
        bool first = true;
        foreach (ListColumnType columnType in availableColumns)
        {
            if (first)
            {
                Name = Text = GetItem(columnType, flow);
                first = false;
            }
            else
            {
                // The status image is set only when the Check column is not the first one; as the
                // first column it only supplies the item text.
                if(columnType == ListColumnType.Check)
                {
                    ImageIndex = GetImageIndex (flow.FlowStatus);
                }
                SubItems.Add(GetItem(columnType, flow));
            }
        }
    }
}
