using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Security
{
    /// <summary>
    /// One tool event of a session, such as a logon or a logoff.
    /// </summary>
    [Serializable]
    public class ToolLogEntry
    {
        public Guid SessionId { get; set; }
        public Guid UserId { get; set; }
        public string ToolName { get; set; }
        public string ToolVersion { get; set; }
        public SessionEventType EventType { get; set; }
        public DateTime Timestamp { get; set; }
    }
}
