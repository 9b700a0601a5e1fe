namespace Welsato.Common
{
    /// <summary>
    /// The tags that stand for a value of the current path node.
    /// </summary>
    public enum NodeTag
    {
        CurrentAssignee
    }
}
