/*
 * Turns an HTTP response into an IntegrationException subtype chosen by its status code, with the
 * response body text as the message.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

#pragma warning disable CA1416

namespace Fennorix.Integrations.Common
{
    internal static class HttpResponseHelpers
    {
        public static async Task<IntegrationException> GetIntegrationException(
            this HttpResponseMessage response)
        {
            var message = await response.Content.ReadAsStringAsync();

            // 401 and 403 give UnauthorizedException and 429 gives TooManyRequestsException; other
            // codes below 500, such as 404, give BadRequestException, and 500 or above give
            // ServerErrorException.
            return response.StatusCode switch
            {
                HttpStatusCode.Forbidden or HttpStatusCode.Unauthorized => new UnauthorizedException(message),
                (HttpStatusCode)429            => new TooManyRequestsException(message),
                _                              => response.StatusCode < HttpStatusCode.InternalServerError 
                    ? new BadRequestException(message) 
                    : new ServerErrorException(message)
            };
        }
    }
}
