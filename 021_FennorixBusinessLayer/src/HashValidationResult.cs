using System.Linq;

namespace Fennorix.BusinessLayer
{
    /// <summary>
    /// Contains hash validation result of a log entry.
    /// </summary>
    public class HashValidationResult
    {
        #region Properties

        /// <summary>
        /// Gets or sets the value indicating whether the timestamp was in UTC format. 
        /// We need to verify UTC timestamp even if we force it to be sent in the UTC format, 
        /// since it has not been done correctly in the beginning.
        /// </summary>
        public bool IsUTCTimestamp { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether the given log entry is valid.
        /// Log entry is considered valid, if hashes (computed from entry data and stored in db) match.
        /// </summary>
        public bool IsValid { get; set; }

        #endregion
    }
}
