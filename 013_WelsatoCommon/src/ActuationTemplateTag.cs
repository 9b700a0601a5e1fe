namespace Welsato.Common
{
    /// <summary>
    /// The tags that stand for a value of an actuation template.
    /// </summary>
    public enum ActuationTemplateTag
    {
        KeyTextValue,
        Id
    }
}
