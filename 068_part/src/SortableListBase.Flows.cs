using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.Application.Bpa.BusinessLayer;
using Fennorix.Application.Bpa.BusinessLayer.Interfaces;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.Common;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.Common;

/// <summary>
/// A list of flows of one status, read a page at a time and sorted by one column.
/// </summary>
public abstract partial class SortableListBase
{
    protected abstract FlowStatus? GetStatusFilter();

    public abstract List<ListColumnType> GetAvailableColumns();

    public void SetBaseRootPackage(Package package)
    {
        m_BaseRootPackage = package;
    }

    public int GetTotalElements()
    {
        return m_TotalElements;
    }

    /// <summary>
    /// Sorts by the column, descending first; a second sort by the same column turns the order.
    /// </summary>
    public void SortBy(ListColumnType column)
    {
        m_SortDirection = m_InitialSort.Id == column.ToString() && m_InitialSort.Direction == SortDirection.Descending ? SortDirection.Ascending : SortDirection.Descending;
        m_InitialSort = new SortCondition(column.ToString(), m_SortDirection);
    }

    public List<Flow> GetFlows(IBpaActions actions, PageRange range)
    {
        int page, pageSize;
        range.FindDivisorPair(out page, out pageSize);
        var request = new PackageListRequest { PackageId = m_BaseRootPackage.Id, PageSize = pageSize, PageToRetrieve = page };
        request.ColumnsToRetrieve = Flow.Columns.Select(column => new ColumnDescriptionBase(column)).ToList();
        request.SortConditions.Add(new SortCondition(Flow.ColumnOf(m_InitialSort.Id), m_InitialSort.Direction));
        FlowStatus? status = GetStatusFilter();
        if (status.HasValue)
            request.Filters.Add(new FilterCondition("FlowStatus", ListFilterOperator.Equals, ((int)Flow.Stored(status.Value)).ToString()));
        return actions.GetFlows(request, out m_TotalElements);
    }
}
