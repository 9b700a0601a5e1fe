namespace Welsato.Common
{
    /// <summary>
    /// Whether a dossier is a FIEE dossier and, if so, whether it is synchronized.
    /// </summary>
    public enum FieeStatus
    {
        /// <summary>
        /// Not a FIEE dossier.
        /// </summary>
        None,

        Synchronized
    }
}
