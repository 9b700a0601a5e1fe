using System;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// The period whose log-on attempts are read.
    /// </summary>
    [Serializable]
    public class LoginAttemptsRequest
    {
        public DateTime From { get; set; }

        public DateTime To { get; set; }
    }
}
