using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// What was done to a package, by whom and when.
    /// </summary>
    [Serializable]
    public class PackageLogEntryMessage
    {
        public string ActionName { get; set; }

        public string Source { get; set; }

        public Guid UserId { get; set; }

        public string UserName { get; set; }

        public string Comment { get; set; }

        public DateTime Time { get; set; }
    }
}
