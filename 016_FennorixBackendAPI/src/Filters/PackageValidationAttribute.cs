using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BackEnd.BusinessActions.Validators;
using Fennorix.Backend.API.Handlers;
using Fennorix.Common;
using Qframework.Common.Properties;

namespace Fennorix.Backend.API.Filters
{
    /// <summary>
    /// Adds the call's package operation to the request's validated operations (the pipeline
    /// variable the package actions read) and, where the call names its package or flow, refuses
    /// a session's user whose roles do not allow that operation on the package.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class PackageValidationAttribute : ActionFilterAttribute
    {
        protected readonly PackageOperation[] packageOperations;
        protected readonly PackageOperationsCondition packageOperationsCondition;
        protected readonly PackageRequestType packageRequestType;
        protected readonly CheckOutStatusRequired checkOutStatusRequired;
        /// <summary>
        /// Only the requestType constructor sets this, so it is 0 otherwise.
        /// </summary>
        public int Order { get; }
        public int LogLevel { get; }

        public PackageValidationAttribute(PackageOperation operation, CheckOutStatusRequired checkOutStatusRequired = CheckOutStatusRequired.No, PackageRequestType packageRequestType = PackageRequestType.URL, int logLevel = 10)
            : this(new[] { operation }, packageRequestType, PackageOperationsCondition.All, logLevel)
        {
            this.checkOutStatusRequired = checkOutStatusRequired;
        }

        public PackageValidationAttribute(PackageOperation operation, PackageRequestType requestType, int order = 0, int logLevel = 10)
            : this(new[] { operation }, requestType, PackageOperationsCondition.All, logLevel)
        {
            Order = order;
        }

        /// <summary>
        /// Subclasses use this to pass several operations with an All or Any condition.
        /// </summary>
        protected PackageValidationAttribute(PackageOperation[] packageOperations, PackageRequestType packageRequestType, PackageOperationsCondition packageOperationsCondition, int logLevel)
        {
            this.packageOperations = packageOperations;
            this.packageRequestType = packageRequestType;
            this.packageOperationsCondition = packageOperationsCondition;
            LogLevel = logLevel;
        }

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            var actionId = PipelineVariablesHelper.GetActionId(actionContext.Request);
            // The operation is recorded before the id lookup, so calls naming no package still
            // record it for the package actions.
            AddValidations(actionContext, packageOperations);
            var packageId = FindPackageId(actionContext, actionId);
            // Without a package id there is no role check.
            if (packageId == Guid.Empty)
                return;
            var allowed = new SecurityAction(actionId).GetMyPackageSecurityDescriptorModel(packageId, true);
            // With All, every operation must be allowed, and with Any, one is enough. For example,
            // for operations {View, Edit} with only View allowed, All refuses and Any passes.
            if (packageOperationsCondition == PackageOperationsCondition.All ? !packageOperations.All(allowed.Contains) : !packageOperations.Any(allowed.Contains))
                actionContext.Response = actionContext.Request.CreateErrorResponse(HttpStatusCode.Forbidden, Resources.AccessDenied);
        }

        /// <summary>
        /// The package the call is about: named by the call, or the template version of the flow it names.
        /// </summary>
        protected Guid FindPackageId(HttpActionContext actionContext, Guid actionId)
        {
            // The first of the three names found wins, and only then is flowId tried.
            var packageId = RequestItemHelper.FindId(actionContext, "packageId", "versionId", "templateVersionId");
            if (packageId != Guid.Empty)
                return packageId;
            var flowId = RequestItemHelper.FindId(actionContext, "flowId");
            // Naming a flow costs a flow lookup to reach its template version.
            return flowId == Guid.Empty ? Guid.Empty : new FlowAction(actionId).GetFlowInfoById(flowId).VersionId;
        }

        public static void AddValidations(HttpActionContext actionContext, PackageOperation[] operations)
        {
            var variables = PipelineVariablesHelper.GetVariables(actionContext.Request);
            // Earlier entries are merged and deduplicated, so stacked attributes accumulate in
            // first-seen order. For example, an existing "View" with [Edit, View] gives
            // "View,Edit".
            var validations = PackageValidatorHelper.ExtractValidationTypes(variables).Concat(operations).Distinct();
            variables[PackageValidatorHelper.ValidationsKey] = string.Join(",", validations);
        }
    }
}
