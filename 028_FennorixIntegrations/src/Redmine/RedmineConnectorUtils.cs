/*
 * Extension that turns any non-success HTTP reply into a FunctionalException, so callers stop
 * before reading a body.
 */
using Newtonsoft.Json;
using Fennorix.Integrations.Properties;
using Fennorix.Integrations.Redmine.Objects;
using Qframework.Common.Exceptions;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Fennorix.Integrations.Redmine
{
    public static class RedmineConnectorUtils
    {
        public static void HandleErrorsIfNeeded(this HttpResponseMessage response)
        {
            if (!response.IsSuccessStatusCode)
            {
                // Only the reason phrase, such as "Not Found" for 404, goes into the message; the
                // response body is not read.
                throw new FunctionalException(string.Format(Resources.RedmineApiError, response.ReasonPhrase));
            }
        }
    }
}
