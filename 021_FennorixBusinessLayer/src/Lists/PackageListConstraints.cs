using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Lists
{
    /// <summary>
    /// What a list of flows, tasks, actions or notifications holds: the packages it reads (the
    /// list's package and, when recursive, those below it), the user whose own items it lists,
    /// the columns, filters and sorting it was asked for, and the page.
    /// </summary>
    public class PackageListConstraints
    {
        private List<Guid> packageList = new List<Guid>();
        private List<string> columns = new List<string>();
        private List<ListFilterCondition> filterConditions = new List<ListFilterCondition>();
        private List<ListSortCondition> sortConditions = new List<ListSortCondition>();

        public List<Guid> PackageList { get { return packageList; } set { packageList = value; } }

        /// <summary>
        /// The user whose tasks, actions, notifications or started flows are listed; empty for
        /// every user's.
        /// </summary>
        public Guid UserId { get; set; }

        /// <summary>
        /// The work queue whose tasks are listed; empty for none.
        /// </summary>
        public Guid WorkQueueId { get; set; }

        /// <summary>
        /// Only current items (active flows, pending tasks) when set.
        /// </summary>
        public bool CurrentOnly { get; set; }

        public List<string> Columns { get { return columns; } set { columns = value; } }

        public List<ListFilterCondition> FilterConditions { get { return filterConditions; } set { filterConditions = value; } }

        public ListFilterExpression FilterExpression { get; set; }

        public List<ListSortCondition> SortConditions { get { return sortConditions; } set { sortConditions = value; } }

        public int PageSize { get; set; }

        /// <summary>
        /// One-based page; zero or a zero page size returns every row.
        /// </summary>
        public int PageToRetrieve { get; set; }
    }
}
