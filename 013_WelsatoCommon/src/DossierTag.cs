namespace Welsato.Common
{
    /// <summary>
    /// The tags that stand for a value of the dossier.
    /// </summary>
    public enum DossierTag
    {
        DossierId,
        Subject,
        StartDateTime,
        DueDateTime,
        DossierNumber,
        CreatorName
    }
}
