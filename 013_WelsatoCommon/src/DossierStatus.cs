namespace Welsato.Common
{
    /// <summary>
    /// The status of a dossier.
    /// </summary>
    public enum DossierStatus
    {
        /// <summary>
        /// Not set. The message carries the status as an XML attribute, and XmlSerializer writes only
        /// defined members, so the default value is one.
        /// </summary>
        None
    }
}
