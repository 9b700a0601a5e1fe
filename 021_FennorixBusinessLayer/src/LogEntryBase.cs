using System;
using System.Linq;
using System.Text;
using System.Globalization;

namespace Fennorix.BusinessLayer
{
    /// <summary>
    /// Represents a base class for log entries that can verify the logged data.
    /// </summary>
    public abstract class LogEntryBase
    {
        #region Properties

        /// <summary>
        /// Gets a current hash version.
        /// </summary>
        public abstract int CurrentHashVersion { get; }

        /// <summary>
        /// Gets or sets a hash version.
        /// </summary>
        public int HashVersion { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether timestamp is in UTC.
        /// </summary>
        public bool IsUtcTimestamp { get; set; }

        #endregion

        #region Methods

        public static void AppendLogInformation(StringBuilder sb, string key, int? value)
        {
            // Null becomes an empty value and numbers use the invariant culture, so the text and
            // its hash do not change with the server's culture. Example: key "Id" with 5 appends
            // "Id=5;".
            AppendLogInformationPrivate(sb, key, value == null ? String.Empty : value.Value.ToString(CultureInfo.InvariantCulture));
        }

        public static void AppendLogInformation(StringBuilder sb, string key, DateTime value)
        {
            // Day-month-year with seven fractional digits keeps the full tick precision, so two
            // timestamps that differ by a single tick give different text.
            AppendLogInformationPrivate(sb, key, value.ToString("dd-MM-yyyy HH:mm:ss.fffffff", CultureInfo.InvariantCulture));
        }

        public static void AppendLogInformation(StringBuilder sb, string key, bool? value)
        {
            // Null gives an empty value, true gives "1" and false gives "0".
            AppendLogInformationPrivate(sb, key, value == null ? String.Empty : (value == true ? "1" : "0"));
        }

        public static void AppendLogInformation(StringBuilder sb, string key, Guid? value)
        {
            // Null is written as Guid.Empty, so a null Guid and an empty Guid produce the same
            // text and the same hash.
            AppendLogInformationPrivate(sb, key, (value == null ? Guid.Empty : value.Value).ToString());
        }

        public static void AppendLogInformation(StringBuilder sb, string key, string value)
        {
            AppendLogInformationPrivate(sb, key, value ?? String.Empty);
        }

        /// <summary>
        /// Every field is written as "key=value;". Changing this layout changes the text built for
        /// every entry.
        /// </summary>
        private static void AppendLogInformationPrivate(StringBuilder sb, string key, string value)
        {
            sb.Append(key).Append('=').Append(value ?? String.Empty).Append(';');
        }

        #endregion

        #region Abstract methods

        /// <summary>
        /// Gets hash for validation entry data inside database.
        /// </summary>
        /// <returns>Hash from given entry data.</returns>
        public abstract byte[] GetHash();

        /// <summary>
        /// Validates the entry data against the specified hash.
        /// </summary>
        /// <param name="hash">Hash stored in database.</param>
        /// <returns>Result of the hash validation.</returns>
        public abstract HashValidationResult ValidateHash(byte[] hash);

        #endregion
    }
}
