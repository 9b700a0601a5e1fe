namespace Welsato.Common
{
    /// <summary>
    /// The kind of action done on a dossier.
    /// </summary>
    public enum DossierActionType
    {
        /// <summary>
        /// No action. XmlSerializer cannot handle an enum without members, so the type has this one;
        /// a message with no action carries null.
        /// </summary>
        None
    }
}
