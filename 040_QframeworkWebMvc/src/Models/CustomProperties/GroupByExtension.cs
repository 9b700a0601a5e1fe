using System.Collections.Generic;

namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// How a table groups its rows: the fields offered, the one grouped by at first, and the client
    /// function that renders a group's header.
    /// </summary>
    public class GroupByExtension
    {
        public bool GroupBy { get; set; }
        public string DefaultGroupByField { get; set; }
        public List<KeyValuePair<string, string>> GroupByFields { get; set; }
        public string GroupByFormatter { get; set; }
    }
}
