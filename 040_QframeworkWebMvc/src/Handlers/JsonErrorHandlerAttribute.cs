using System;
using System.Web;
using System.Web.Mvc;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Web.Mvc;

namespace Qframework.Web.Mvc.Handlers
{
    /// <summary>
    /// Turns an exception of a JSON action into the site's JSON error reply: a functional error
    /// keeps its message, a technical one gets the generic message, any other is traced and, off
    /// debugging, hidden behind the unknown-error message.
    /// </summary>
    public class JsonErrorHandlerAttribute : FilterAttribute, IExceptionFilter
    {
        private readonly bool useOriginalExceptionMessage;

        public JsonErrorHandlerAttribute(bool useOriginalExceptionMessage = false)
        {
            this.useOriginalExceptionMessage = useOriginalExceptionMessage;
        }

        /// <summary>
        /// Whether the reply answers a GET request.
        /// </summary>
        public bool IsGet { get; set; }

        public void OnException(ExceptionContext filterContext)
        {
            var exception = filterContext.Exception;
            var message = exception.Message;
            if (!useOriginalExceptionMessage && !(exception is FunctionalException))
            {
                if (exception is TechnicalException)
                {
                    message = Qframework.Web.Mvc.Properties.Resources.TechnicalErrorMessage;
                }
                else
                {
                    Tracer.Instance.Trace(exception);
                    if (!filterContext.HttpContext.IsDebuggingEnabled)
                    {
                        message = Qframework.Web.Mvc.Properties.Resources.UnknownErrorMessage;
                    }
                }
            }

            filterContext.ExceptionHandled = true;
            filterContext.Result = new ContentResult
            {
                Content = ControllersHelper.SerializeErrorJson((Controller)filterContext.Controller, message),
                ContentType = ControllersHelper.MimeTypes.ApplicationJson
            };
        }
    }
}
