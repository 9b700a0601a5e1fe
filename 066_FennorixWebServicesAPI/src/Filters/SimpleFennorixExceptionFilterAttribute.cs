using System.Net;
using System.Net.Http;
using System.Web.Http.Filters;
using Qframework.Common.Exceptions;

namespace Qframework.Web.Mvc.Filters
{
    /// <summary>
    /// Replies to an action's exception with its message: 400 a functional error, 401 a refused
    /// session, 404 a missing object, 500 any other.
    /// </summary>
    public class SimpleFennorixExceptionFilterAttribute : ExceptionFilterAttribute
    {
        public override void OnException(HttpActionExecutedContext actionExecutedContext)
        {
            var exception = actionExecutedContext.Exception;
            var status = exception is FunctionalException ? HttpStatusCode.BadRequest
                : exception is NotAuthorizedException ? HttpStatusCode.Unauthorized
                : exception is ObjectNotFoundException ? HttpStatusCode.NotFound
                : HttpStatusCode.InternalServerError;
            actionExecutedContext.Response = actionExecutedContext.Request.CreateErrorResponse(status, exception.Message);
        }
    }
}
