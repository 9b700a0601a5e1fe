/*
 * Exception filter that turns failures into a JSON error result; AllowGet lets GET actions such as
 * Delete return it.
 */
using System;
using System.Web.Mvc;
using Fennorix.Web.Mvc.Site.ViewModels;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Properties;

namespace Fennorix.Web.Mvc.Site.Handlers
{
    public sealed class JsonErrorHandlerAttribute : FilterAttribute, IExceptionFilter
    {
        public void OnException(ExceptionContext filterContext)
        {
            Exception ex = filterContext.Exception;
            // A FunctionalException message passes through as it is. A TechnicalException is
            // swapped for a generic technical message without tracing. Any other exception is
            // traced and, unless debugging is enabled, wrapped under an unknown-error message, so
            // only debug runs show the raw text.
            if (!(ex is FunctionalException))
            {
                if (ex is TechnicalException)
                {
                    ex = new Exception(Resources.TechnicalErrorMessage);
                }
                else
                {
                    Tracer.Instance.Trace(ex);

                    if (!filterContext.HttpContext.IsDebuggingEnabled)
                    {
                        ex = new TechnicalException(Resources.UnknownErrorMessage, ex);
                    }                    
                }
            }

            filterContext.ExceptionHandled = true;
            filterContext.Result = new JsonNetResult
                                   {
                                       Data = new JsonResultViewModel
                                              {
                                                  Result = JsonResultType.Error,
                                                  Message = ex.Message
                                              },
                                       JsonRequestBehavior = JsonRequestBehavior.AllowGet
                                   };
        }		
    }
}
