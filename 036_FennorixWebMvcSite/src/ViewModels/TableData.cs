using System.Collections.Generic;

namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// The rows of a table, by column.
    /// </summary>
    public class TableData
    {
        public List<Dictionary<string, object>> Data { get; set; }
    }
}
