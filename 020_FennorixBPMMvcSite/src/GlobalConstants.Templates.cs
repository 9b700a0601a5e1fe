namespace Fennorix.BPM.Mvc.Site
{
    /// <summary>
    /// The names of the groups and properties of the template items' panels.
    /// </summary>
    public static partial class GlobalizationKeys
    {
        public const string Name = "Name";
        public const string Colon = ":";
        public const string ExpectedTime = "ExpectedTime";
        public const string ExpectedTimeTo = "ExpectedTimeTo";
        public const string MaximumTime = "MaximumTime";
        public const string MaximumTimeTo = "MaximumTimeTo";
        public const string ValidationItem = "ValidationItem";
        public const string ValidationItemType = "ValidationItemType";
    }

    /// <summary>
    /// Where a validation's source code and its language stand in the item's configuration.
    /// </summary>
    public static class ViewFieldKeys
    {
        public const string ValidationTemplateSourceCodePath = "Info/SourceCode";
        public const string ValidationTemplateSourceCodeType = "SourceCodeType";
        public const string ValidationTemplateSourceCodeTypePath = "Info/Language";
    }
}
