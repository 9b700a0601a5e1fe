using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// An entry of a flow's history.
    /// </summary>
    public class FlowLogEntryModel
    {
        public DateTime Time { get; set; }
        public string Description { get; set; }
    }
}
