using System;
using System.Web.Http.Controllers;
using Fennorix.Backend.API.Handlers;
using Fennorix.Backend.API.Interfaces;
using Fennorix.Common;

namespace Fennorix.Backend.API.Filters
{
    /// <summary>
    /// A flow validation of a session's user's call that the tenant's licence must also cover.
    /// </summary>
    public class FlowValidationWithLicenseAttribute : FlowValidationAttribute, IWithLicenseAttribute
    {
        public LicenseItem[] ValidateOnUserBasedLicensing { get; } = new LicenseItem[0];

        /// <summary>
        /// The operation is always a single one, checked under All, for a user's task request.
        /// </summary>
        public FlowValidationWithLicenseAttribute(PackageOperation packageOperation, PackageRequestType packageRequestType, LicenseItem[] validateOnUserBasedLicensing, int logLevel = 10)
            : base(new[] { packageOperation }, packageRequestType, PackageOperationsCondition.All, TaskRequestType.User, logLevel)
        {
            ValidateOnUserBasedLicensing = validateOnUserBasedLicensing;
        }

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            LicenseValidatorHandler.OnActionExecuting(actionContext, ValidateOnUserBasedLicensing);
            // The licence check runs first. If it has set a response, the flow validation is
            // skipped, so a refused licence never reaches the role checks.
            if (actionContext.Response == null)
                base.OnActionExecuting(actionContext);
        }
    }
}
