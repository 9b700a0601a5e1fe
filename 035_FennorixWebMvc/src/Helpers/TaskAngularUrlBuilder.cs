/*
 * Builds absolute links into a separate web client for starting flows and showing tasks, each in a
 * signed-in and a guest form. The base address comes from the BPMWebClientUrl app setting, used as
 * a composite format string that receives the current tenant id as {0}. Each method creates a
 * UrlBuilder on that base, appends a path, adds query parameters and returns the result of Build.
 * The guest forms also pass tenantId as a query parameter.
 */
using Qframework.Common;
using Qframework.Web.Mvc.SessionManagement;
using System;
using System.Web;
using System.Web.Configuration;

namespace Fennorix.Web.Mvc.Helpers
{
    public static class TaskAngularUrlBuilder
    {
        /// <summary>
        /// This property is evaluated on every access, so methods that read the tenant twice look
        /// up the session manager twice.
        /// </summary>
        private static SessionManagerBase s_sessionManager => SessionManagerHelper.GetCurrentSessionManagerOrNull();
        private static readonly string s_bpmWebClientUrl;
        /// <summary>
        /// The setting is read once per app domain, so later changes to it are not picked up until
        /// restart; the session manager is looked up for the current request on every call.
        /// </summary>
        static TaskAngularUrlBuilder()
        {
            s_bpmWebClientUrl = WebConfigurationManager.AppSettings["BPMWebClientUrl"];
        }

        private static string ResolveBpmWebClientUrl()
        {
            // If the setting contains "{0}", the tenant id is inserted there; without a
            // placeholder the setting comes back unchanged. A missing setting is null, and
            // string.Format throws ArgumentNullException on it.
            return string.Format(s_bpmWebClientUrl, s_sessionManager.ResolveTenantId());
        }

        public static string ForStartFlow(Guid templateId)
        {
            var urlBuilder = new UrlBuilder(ResolveBpmWebClientUrl());
            urlBuilder.AppendPath("Flows/Start");
            urlBuilder.AddParameter("templateId", templateId);
            return urlBuilder.Build();
        }

        public static string ForStartFlowAsGuest(Guid templateId)
        {
            var urlBuilder = new UrlBuilder(ResolveBpmWebClientUrl());
            urlBuilder.AppendPath("Flows/GuestStart");
            urlBuilder.AddParameter("templateId", templateId);
            urlBuilder.AddParameter("tenantId", s_sessionManager.ResolveTenantId());
            return urlBuilder.Build();
        }

        public static string ForDisplayTask(Guid flowId, Guid taskId, Guid taskToId)
        {
            var urlBuilder = new UrlBuilder(ResolveBpmWebClientUrl());
            urlBuilder.AppendPath("Flows/Display");
            urlBuilder.AddParameter("flowId", flowId);
            urlBuilder.AddParameter("taskId", taskId);
            urlBuilder.AddParameter("taskToId", taskToId);
            return urlBuilder.Build();
        }

        public static string ForDisplayTaskAsGuest(Guid flowId, Guid taskId, Guid taskToId, string token, string email)
        {
            var urlBuilder = new UrlBuilder(ResolveBpmWebClientUrl());
            // Guest task links use the "Respond/Display" path instead of "Flows/Display". They
            // carry the token and email needed to act without signing in.
            urlBuilder.AppendPath("Respond/Display");
            urlBuilder.AddParameter("flowId", flowId);
            urlBuilder.AddParameter("taskId", taskId);
            urlBuilder.AddParameter("taskToId", taskToId);
            urlBuilder.AddParameter("token", token);
            urlBuilder.AddParameter("email", email);
            urlBuilder.AddParameter("tenantId", s_sessionManager.ResolveTenantId());
            return urlBuilder.Build();
        }
    }
}
