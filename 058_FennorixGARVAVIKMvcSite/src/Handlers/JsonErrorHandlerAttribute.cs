namespace Fennorix.GARVAVIK.Mvc.Site.Handlers
{
    /// <summary>
    /// The organization admin site's name for the sites' JSON error filter of Qframework.Web.Mvc.
    /// </summary>
    public sealed class JsonErrorHandlerAttribute : Qframework.Web.Mvc.Handlers.JsonErrorHandlerAttribute
    {
        public JsonErrorHandlerAttribute(bool useOriginalExceptionMessage = false) : base(useOriginalExceptionMessage)
        {
        }
    }
}
