namespace Qframework.Web.Mvc
{
    /// <summary>
    /// The media types the sites' JSON replies are sent as.
    /// </summary>
    public static class MimeType
    {
        public const string Json = "application/json";
    }
}
