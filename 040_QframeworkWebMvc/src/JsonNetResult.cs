using System;
using System.Web.Mvc;

namespace Qframework.Web.Mvc
{
    /// <summary>
    /// A JsonResult written with Json.NET in the site's JSON form (see JsonHelper).
    /// </summary>
    public class JsonNetResult : JsonResult
    {
        public override void ExecuteResult(ControllerContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            // Same rule as JsonResult: DenyGet, its default, refuses GET requests.
            if (JsonRequestBehavior == JsonRequestBehavior.DenyGet
                && string.Equals(context.HttpContext.Request.HttpMethod, "GET", StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("JSON is not returned to GET requests unless JsonRequestBehavior allows it.");
            }

            var response = context.HttpContext.Response;
            // Falls back to the ApplicationJson type when ContentType is null or empty.
            response.ContentType = string.IsNullOrEmpty(ContentType) ? ControllersHelper.MimeTypes.ApplicationJson : ContentType;
            if (ContentEncoding != null)
            {
                response.ContentEncoding = ContentEncoding;
            }

            // Null Data leaves the body empty rather than writing null.
            if (Data != null)
            {
                // Always the camelCase form; JsonResult's MaxJsonLength and RecursionLimit play no
                // part.
                response.Write(JsonHelper.SerializeObject(Data));
            }
        }
    }
}
