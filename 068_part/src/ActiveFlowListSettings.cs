/*
 * Settings for the list of in-progress flows. The status filter returns FlowStatus.InProgress. The
 * available columns are the default columns with TaskTitle added in front.
 */
using System.Collections.Generic;

using Fennorix.Common;

public sealed class ActiveFlowListSettings: SortableListBase
{
    /// <summary>
    /// The first entry, CreationDate, becomes the initial descending sort column in the
    /// SortableListBase constructor.
    /// </summary>
    public override List<ListColumnType> GetDefaultColumns()
    {
        return new List<ListColumnType>
            {ListColumnType.CreationDate, ListColumnType.ModificationDate, ListColumnType.FlowRef, ListColumnType.DueDate, ListColumnType.CheckPoint, ListColumnType.PackageTitle, ListColumnType.FlowTitle, ListColumnType.Check};
    }

    protected override FlowStatus? GetStatusFilter()
    {
        return FlowStatus.InProgress;
    }

    public override List<ListColumnType> GetAvailableColumns()
    {
        return new List<ListColumnType>
            {ListColumnType.TaskTitle, ListColumnType.CreationDate, ListColumnType.ModificationDate, ListColumnType.FlowRef, ListColumnType.DueDate, ListColumnType.CheckPoint, ListColumnType.PackageTitle, ListColumnType.FlowTitle, ListColumnType.Check};
    }
}
