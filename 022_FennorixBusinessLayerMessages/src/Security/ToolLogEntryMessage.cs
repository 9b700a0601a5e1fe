using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// A session event of a tool: a log-on, a refused log-on or a log-off.
    /// </summary>
    [Serializable]
    public class ToolLogEntryMessage
    {
        public Guid SessionId { get; set; }

        public Guid UserId { get; set; }

        public string UserName { get; set; }

        public string ToolName { get; set; }

        public string ToolVersion { get; set; }

        public SessionEventType EventType { get; set; }

        public DateTime Timestamp { get; set; }
    }
}
