using System;
using System.Data;

namespace Qframework.BusinessLayer.Messages.Lists
{
    /// <summary>
    /// One page of a list: its rows, one column per requested column, and the count of all rows.
    /// </summary>
    [Serializable]
    public class ListResponse
    {
        public DataTable ListData { get; set; }

        public int RecordsCount { get; set; }
    }
}
