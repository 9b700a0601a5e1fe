using System;
using System.Web.Http.Controllers;
using Fennorix.Common;
using Qframework.BackEnd.BusinessActions;
using WebApi.OutputCache.V2;

namespace Fennorix.API.Common
{
    /// <summary>
    /// Output-cache keys: controller and action, then the scope (the tenant, the language or
    /// nothing), then the query string, so a tenant's entries of one action can be dropped
    /// together.
    /// </summary>
    public static class CacheHelper
    {
        public static string CreateTenantCacheKey(HttpActionContext context)
        {
            return CreateBaseKey(context.ActionDescriptor.ControllerDescriptor.ControllerName, context.ActionDescriptor.ActionName, GetTenantId(context).ToString()) + context.Request.RequestUri.Query;
        }

        public static string CreateGlobalCacheKey(HttpActionContext context)
        {
            return CreateBaseKey(context.ActionDescriptor.ControllerDescriptor.ControllerName, context.ActionDescriptor.ActionName, string.Empty) + context.Request.RequestUri.Query;
        }

        public static string CreateGlobalLanguageCacheKey(HttpActionContext context)
        {
            var languages = context.Request.Headers.AcceptLanguage;
            var language = languages.Count == 0 ? string.Empty : string.Join(",", languages);
            return CreateBaseKey(context.ActionDescriptor.ControllerDescriptor.ControllerName, context.ActionDescriptor.ActionName, language) + context.Request.RequestUri.Query;
        }

        /// <summary>
        /// Drops the entries the action of the controller keeps for the request's tenant.
        /// </summary>
        public static void InvalidateTenantCache(HttpActionContext context, string action, string controller)
        {
            CacheOutputAttribute.RemoveStartsWith(CreateBaseKey(controller, action, GetTenantId(context).ToString()));
        }

        private static string CreateBaseKey(string controller, string action, string scope)
        {
            return controller + "-" + action + "-" + scope + "-";
        }

        private static Guid GetTenantId(HttpActionContext context)
        {
            var variables = BusinessActionPipelineVariables.GetItem((Guid)context.Request.Properties[ActionConstants.BusinessActionPipelineVariablesKey]);
            return Guid.TryParse(variables["TenantId"], out var tenantId) ? tenantId : Guid.Empty;
        }
    }
}
