using System.Web.Http.Controllers;
using Fennorix.Common.Security;

namespace Fennorix.Backend.API.Handlers
{
    /// <summary>
    /// Checks the guest token of a guest-task call, whose signature and expiry its binder has
    /// checked, and makes its tenant the request's tenant.
    /// </summary>
    public static class GuestTaskValidationHandler
    {
        public static void ValidateToken(GuestToken token, HttpActionContext actionContext)
        {
            if (token == null || !token.IsValid())
            {
                throw new InvalidTokenException();
            }

            PipelineVariablesHelper.GetVariables(actionContext.Request)["TenantId"] = token.TenantId.ToString();
        }
    }
}
