using System.Net;
using System.Net.Http;
using System.Web.Http.Filters;
using Fennorix.Common.Security;
using Qframework.Common.Exceptions;

namespace Fennorix.Backend.API.Filters
{
    /// <summary>
    /// Replies to the platform's exceptions with the status the Connector reads them by: 400 a
    /// functional error, 401 a refused or expired session or guest token, 404 a missing object; the
    /// message goes in the reply's Message.
    /// </summary>
    public class ExceptionStatusFilterAttribute : ExceptionFilterAttribute
    {
        public override void OnException(HttpActionExecutedContext actionExecutedContext)
        {
            var exception = actionExecutedContext.Exception;
            var status = exception is FunctionalException ? HttpStatusCode.BadRequest
                : exception is NotAuthorizedException || exception is SessionExpiredException
                    || exception is ExpiredTokenException || exception is InvalidTokenException || exception is MalformedTokenException ? HttpStatusCode.Unauthorized
                : exception is ObjectNotFoundException ? HttpStatusCode.NotFound
                : (HttpStatusCode?)null;
            if (status != null)
            {
                actionExecutedContext.Response = actionExecutedContext.Request.CreateErrorResponse(status.Value, exception.Message);
            }
        }
    }
}
