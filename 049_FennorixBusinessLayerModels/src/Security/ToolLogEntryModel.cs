using System;

namespace Fennorix.BusinessLayer.Models.Security
{
    /// <summary>
    /// A session event of a tool, with the name of its user.
    /// </summary>
    public class ToolLogEntryModel
    {
        public Guid UserId { get; set; }

        public string UserName { get; set; }

        public string ToolName { get; set; }

        public string EventType { get; set; }

        public DateTime Timestamp { get; set; }
    }
}
