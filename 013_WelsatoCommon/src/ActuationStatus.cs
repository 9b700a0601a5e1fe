namespace Welsato.Common
{
    /// <summary>
    /// The status of an actuation.
    /// </summary>
    public enum ActuationStatus
    {
        /// <summary>
        /// Not set. The message carries the status as an XML attribute, and XmlSerializer writes only
        /// defined members, so the default value is one.
        /// </summary>
        None
    }
}
