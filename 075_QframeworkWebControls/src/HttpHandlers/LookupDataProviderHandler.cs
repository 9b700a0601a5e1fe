using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.SessionState;

namespace Qframework.Web.Controls.HttpHandlers
{
    public class LookupDataProviderHandler : IHttpHandler, IReadOnlySessionState, IRequiresSessionState
    {
        /// <summary>
        /// Handles the http web request 
        /// </summary>
        /// <param name="context">http web request</param>
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            string lookupName = HttpUtility.UrlDecode(context.Request.QueryString["s"]);
            String lookupGuidPath = context.Request.QueryString["y"];
            NameValueCollection overridenFilters= new NameValueCollection();

            // At most one filter override is read, and only when p1 is non-empty. v1 may be
            // absent.
            if (!string.IsNullOrEmpty(context.Request.QueryString["p1"])){
                string paramName = HttpUtility.UrlDecode(context.Request.QueryString["p1"]);
                string paramValue = HttpUtility.UrlDecode(context.Request.QueryString["v1"]);

                overridenFilters.Add(paramName, paramValue);
            }

            // This runs outside the try, so a missing or malformed y throws instead of returning
            // an empty body.
            Guid lookupGuid = new Guid(lookupGuidPath);
            string text;
				
            // Any lookup failure produces an empty text/plain response rather than an error.
            try
            {
                text = Qframework.Web.DataSourceInfo.GetDataSourceItemDescription(lookupGuid, lookupName, overridenFilters);
            }
            catch
            {
                text = string.Empty;
            }

            context.Response.Write(text);
        }

        /// <summary>
        /// If another request can use the same instance of IHttpHandler return true.. A pooled object is probably better for performance.
        /// </summary>
        public bool IsReusable
        {
            // The handler keeps no fields, so one instance can serve many requests.
            get { return true; }
        }
    }
}
