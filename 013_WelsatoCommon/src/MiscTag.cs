namespace Welsato.Common
{
    /// <summary>
    /// The tags that stand for the current user and date.
    /// </summary>
    public enum MiscTag
    {
        CurrentUserId,
        Date
    }
}
