using System.Linq;
using System.Web.Http.Controllers;
using Fennorix.Backend.API.Handlers;
using Fennorix.Backend.API.Interfaces;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Common;

namespace Fennorix.Backend.API.Filters
{
    /// <summary>
    /// A flow validation of a guest's task call, whose request names the guest and the tenant,
    /// that the tenant's licence must also cover.
    /// </summary>
    public class GuestTaskValidationAttribute : FlowValidationAttribute, IWithLicenseAttribute
    {
        public LicenseItem[] ValidateOnUserBasedLicensing { get; } = new LicenseItem[0];

        /// <summary>
        /// The request type is always Task, and the caller is always a guest.
        /// </summary>
        public GuestTaskValidationAttribute(PackageOperation packageOperation, LicenseItem[] validateOnUserBasedLicensing, int logLevel = 10)
            : base(new[] { packageOperation }, PackageRequestType.Task, PackageOperationsCondition.All, TaskRequestType.Guest, logLevel)
        {
            ValidateOnUserBasedLicensing = validateOnUserBasedLicensing;
        }

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            // This is null when no action argument implements IGuestTaskRequest, and that null is
            // passed on.
            var request = actionContext.ActionArguments.Values.OfType<IGuestTaskRequest>().FirstOrDefault();
            // This replaces the base flow validation, which is never called here.
            GuestPackageValidatorHandler.OnActionExecuting(actionContext, request, packageOperations, packageOperationsCondition, Qframework.Common.GuestRequestType.Public);
            // This runs whether or not the guest check has already set a response.
            LicenseValidatorHandler.OnActionExecuting(actionContext, ValidateOnUserBasedLicensing);
        }
    }
}
