namespace Welsato.Common
{
    /// <summary>
    /// The kind of item a designer log entry is about.
    /// </summary>
    public enum DesignerItemType
    {
        Section,
        Version
    }
}
