namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// Scopes a step gives a data item (ScopeMessageDataItem.Scope holds the name).
    /// </summary>
    public enum ScopeDataTypes
    {
        Editable,
        Optional,
    }
}
