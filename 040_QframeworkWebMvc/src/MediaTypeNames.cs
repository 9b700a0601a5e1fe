namespace Qframework.Web.Mvc
{
    /// <summary>
    /// The media types the sites' replies name.
    /// </summary>
    public static class MediaTypeNames
    {
        public static class Application
        {
            public const string Json = "application/json";
        }
    }
}
