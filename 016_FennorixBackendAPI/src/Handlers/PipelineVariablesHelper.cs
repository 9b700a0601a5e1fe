using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net.Http;
using Fennorix.Common;
using Qframework.BackEnd.BusinessActions;

namespace Fennorix.Backend.API.Handlers
{
    /// <summary>
    /// The request's pipeline variables, opened by the ActionHandler, and the identifiers its
    /// headers carry.
    /// </summary>
    public static class PipelineVariablesHelper
    {
        public static Guid GetActionId(HttpRequestMessage request)
        {
            // A request without the action id under this key throws, and a value that is not a
            // Guid fails the cast.
            return (Guid)request.Properties[ActionConstants.BusinessActionPipelineVariablesKey];
        }

        public static NameValueCollection GetVariables(HttpRequestMessage request)
        {
            return BusinessActionPipelineVariables.GetItem(GetActionId(request));
        }

        public static Guid GetHeaderGuid(HttpRequestMessage request, string name)
        {
            // Only the header's first value counts. A missing header or an unparsable value gives
            // Guid.Empty, not an error.
            return request.Headers.TryGetValues(name, out var values) && Guid.TryParse(values.FirstOrDefault(), out var id) ? id : Guid.Empty;
        }
    }
}
