using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models
{
    /// <summary>
    /// The rows a data source query gave, each its fields by column name.
    /// </summary>
    public class QueryResultModel
    {
        public List<Dictionary<string, object>> Rows { get; set; } = new List<Dictionary<string, object>>();
    }
}
