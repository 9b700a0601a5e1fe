using System;
using System.Globalization;
using Fennorix.Application.Bpa.BusinessLayer;
using Fennorix.Common;
using Qframework.Common;

public sealed partial class FlowListViewItem
{
    private void SetFlow(Flow flow)
    {
        this.flow = flow;
    }

    public Flow GetFlow()
    {
        return flow;
    }

    /// <summary>
    /// The text of a column for the flow; a column the host's flow list does not hold is empty.
    /// </summary>
    private static string GetItem(ListColumnType columnType, Flow flow)
    {
        switch (columnType)
        {
            case ListColumnType.CreationDate:
                return flow.CreationDate.ToLocalTime().ToString("g", CultureInfo.CurrentCulture);
            case ListColumnType.FlowRef:
                return flow.FlowRef.ToString(CultureInfo.CurrentCulture);
            case ListColumnType.FlowTitle:
                return flow.Title;
            case ListColumnType.PackageTitle:
                return flow.PackageTitle;
            case ListColumnType.Check:
                return GlobalizationHelper.GetFriendlyName(flow.FlowStatus, Fennorix.Common.Properties.Resources.ResourceManager);
            default:
                return String.Empty;
        }
    }

    /// <summary>
    /// The image of the flows list: 0 for a flow in progress, 1 for one on hold.
    /// </summary>
    private static int GetImageIndex(FlowStatus status)
    {
        return status == FlowStatus.OnHold ? 1 : 0;
    }
}
