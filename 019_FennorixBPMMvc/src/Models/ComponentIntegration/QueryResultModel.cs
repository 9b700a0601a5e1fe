using System;
using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// The rows a data source's test query gave, each a column name to value map.
    /// </summary>
    [Serializable]
    public class QueryResultModel
    {
        public List<Dictionary<string, object>> Rows { get; set; } = new List<Dictionary<string, object>>();
    }
}
