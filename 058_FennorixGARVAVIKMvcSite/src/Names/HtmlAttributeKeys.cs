namespace Fennorix.GARVAVIK.Mvc.Site
{
    /// <summary>
    /// The HTML attributes the site's fields set.
    /// </summary>
    public static class HtmlAttributeKeys
    {
        public const string HTML_ATTRIBUTE_KEY_CLASS = "class";
        public const string HTML_ATTRIBUTE_KEY_VALIDATION_MESSAGE = "data-validation-message";
    }
}
