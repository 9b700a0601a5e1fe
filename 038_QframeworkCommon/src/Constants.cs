namespace Qframework.Common
{
    /// <summary>
    /// The names the panels' headers share: the property the header shows and its classes.
    /// </summary>
    public static partial class Constants
    {
        public const string PROPERTY_VALUE_HEADER = "Name";
        public const string PROPERTY_ICON_HEADER = "icon-header";
        public const string PROPERTY_ICON_ASTYPE = "icon-astype";
        public const string PROPERTY_CLASS_HEADER = "panel-header";
    }
}
