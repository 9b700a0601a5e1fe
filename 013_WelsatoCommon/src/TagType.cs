namespace Welsato.Common
{
    /// <summary>
    /// The kinds of placeholder tags a text of a procedure can hold.
    /// </summary>
    public enum TagType
    {
        Dossier,
        Attribute,
        Procedure,
        Node,
        Misc,
        ActuationTemplate
    }
}
