using System;
using System.Collections.Generic;
using System.Globalization;

namespace Fennorix.BusinessLayer.Security
{
    /// <summary>
    /// An open session of a user: who, since when, for how long, and the operations it allows.
    /// </summary>
    [Serializable]
    public partial class SessionInfo
    {
        public Guid Id { get; set; }
        public Guid TenantId { get; set; }
        public Guid UserId { get; set; }
        public DateTime TimeCreated { get; set; }
        public int LeaseDuration { get; set; }
        public CultureInfo Culture { get; set; }
        public CultureInfo UICulture { get; set; }
        public Dictionary<string, List<string>> SecurityDescriptors { get; set; }
        public string IPAddress { get; set; }
        public string MacAddress { get; set; }
    }
}
