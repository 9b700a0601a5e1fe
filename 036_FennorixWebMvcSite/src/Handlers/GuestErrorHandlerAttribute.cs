/*
 * Exception filter for guest-facing actions: it replaces the failure with the GuestErrorResult
 * view and a JsonResultViewModel error, and marks the exception as handled.
 */
using System;
using System.Web.Mvc;
using Fennorix.Common.Security;
using Fennorix.Web.Mvc.Site.Properties;
using Fennorix.Web.Mvc.Site.ViewModels;
using Qframework.Common.Exceptions;

namespace Fennorix.Web.Mvc.Site.Handlers
{
    public sealed class GuestErrorHandlerAttribute : FilterAttribute, IExceptionFilter
    {
        public void OnException(ExceptionContext filterContext)
        {
            Exception exception = filterContext.Exception;
            // Only FunctionalException messages are shown as they are; any other exception shows a
            // generic error text.
            string message = exception is FunctionalException ? exception.Message : Resources.AnErrorOcurred;

            // An expired token overrides either message with a prompt to authenticate again.
            if (exception is ExpiredTokenException)
            {
                message = Resources.YourTimeToAccessTaskExpiredMustAuthenticateAgain;
            }

            filterContext.Controller.ViewData.Model = new JsonResultViewModel
                                                      {
                                                          Result = JsonResultType.Error,
                                                          Message = message
                                                      };

            // The view reuses the controller's ViewData, which now holds the error model, and is
            // rendered with no master page.
            filterContext.Result = new ViewResult
                                   {
                                       ViewName = "GuestErrorResult",
                                       ViewData = filterContext.Controller.ViewData,
                                       MasterName = null
                                   };
            filterContext.ExceptionHandled = true;
        }
    }
}
