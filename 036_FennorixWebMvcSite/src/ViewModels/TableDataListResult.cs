using System.Collections.Generic;

namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A page of a list for the grid: its rows by column id and the count of all rows.
    /// </summary>
    public class TableDataListResult : JsonResultViewModel
    {
        public int Total { get; set; }
        public List<Dictionary<string, object>> Rows { get; set; } = new List<Dictionary<string, object>>();

        public static TableDataListResult EmptyResult()
        {
            return new TableDataListResult { Result = JsonResultType.OK };
        }
    }
}
