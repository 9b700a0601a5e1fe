using System;
using System.Collections.Generic;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// The history of a flow: its log entries, oldest first.
    /// </summary>
    public class FlowLogModel
    {
        public List<FlowLogEntryModel> Entries { get; set; } = new List<FlowLogEntryModel>();
    }
}
