using System;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.Backend.API.Handlers;

namespace Fennorix.Backend.API.Filters
{
    /// <summary>
    /// A bot-job call scoped by flow (ByFlow) must name a flow of the session's tenant; one scoped
    /// by its client (ByClient) names only its bot.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class BotJobValidationAttribute : ActionFilterAttribute
    {
        private readonly PackageRequestType requestType;
        public int LogLevel { get; }

        public BotJobValidationAttribute(PackageRequestType requestType, int logLevel)
        {
            this.requestType = requestType;
            LogLevel = logLevel;
        }

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            if (requestType != PackageRequestType.ByFlow)
                return;
            new FlowAction(PipelineVariablesHelper.GetActionId(actionContext.Request)).GetFlowInfoById(RequestItemHelper.FindId(actionContext, "flowId"));
        }
    }
}
