namespace Fennorix.GARVAVIK.Mvc.Site
{
    /// <summary>
    /// The values of the HTML attributes the site's fields set.
    /// </summary>
    public static class HtmlAttributeValues
    {
        public const string HTML_ATTRIBUTE_VALUE_TEXT_BOLD = "text-bold";
    }
}
