/*
 * Builds URLs and reads system parameters using the session manager of the current request.
 * ForStartFlow takes the workflow tool's base URI from the session's authorized tools, then
 * appends the start path and template id. GetQformUrl fetches a format string through the session
 * connector and fills in the tenant and form ids.
 */
using System;
using System.Threading.Tasks;
using Fennorix.Common;
using Fennorix.Mvc.SessionManagement;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.Mvc.Helpers
{
    public static class FennorixUrlBuilder
    {
        /// <summary>
        /// The session manager is looked up for the current request on every call.
        /// </summary>
        private static SessionManagerBase _sessionManager => SessionManagerHelper.GetCurrentSessionManagerOrNull();

        public static UrlBuilder ForStartFlow(Guid templateId)
        {
            var urlBuilder = new UrlBuilder(GetToolBaseUri(FennorixWebTool.Workflow));
            urlBuilder.AppendPath("Flow/Start");
            urlBuilder.AddParameter("templateId", templateId.ToString());
            return urlBuilder;
        }

        public static async Task<string> GetSystemParameterAsync(string parameterName)
        {
            // Throws if no session manager is available for the current request.
            return await _sessionManager.Connector.GetAsync<string>("GetSystemParameter", new { parameterName });
        }

        public static async Task<string> GetQformUrl(Guid tenantId, string customFennorixFormId)
        {
            var url = await GetSystemParameterAsync("FennorixFormLink");
            // The stored parameter is used as a format string, with {0} receiving the tenant id
            // and {1} the form id.
            return string.Format(url, tenantId, customFennorixFormId);
        }

        private static string GetToolBaseUri(FennorixWebTool tool)
        {
            // Access is granted only when the session information is a FennorixSessionBase whose
            // non-null tool map contains the requested tool; every other case throws
            // NotAuthorizedException.
            if (_sessionManager.SessionInformation is FennorixSessionBase sessionInformation &&
                sessionInformation.AuthorizedTools != null &&
                sessionInformation.AuthorizedTools.TryGetValue(tool, out var uri))
                return uri;
            throw new NotAuthorizedException();
        }
    }
}
