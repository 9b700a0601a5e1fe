using System.Web.Http.Controllers;
using Fennorix.Backend.API.Filters;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Common;
using Fennorix.Common.Security;
using Qframework.Common;

namespace Fennorix.Backend.API.Handlers
{
    /// <summary>
    /// A guest's call runs in the tenant its request names, for the package operations it was
    /// validated for.
    /// </summary>
    public static class GuestPackageValidatorHandler
    {
        public static void OnActionExecuting(HttpActionContext actionContext, IGuestTaskRequest request, PackageOperation[] packageOperations, PackageOperationsCondition packageOperationsCondition, GuestRequestType guestRequestType)
        {
            if (request == null || string.IsNullOrEmpty(request.Email))
                throw new InvalidTokenException();
            PipelineVariablesHelper.GetVariables(actionContext.Request)["TenantId"] = request.TenantId.ToString();
            PackageValidationAttribute.AddValidations(actionContext, packageOperations);
        }
    }
}
