namespace Fennorix.Common.Security;

/// <summary>
/// Claim names and scopes of the tokens this platform issues.
/// </summary>
public static class JwtConstants
{
    public static class ApiTokenSettings
    {
        /// <summary>
        /// This is the singular "scope", while ApiTokenClaimScopes uses "scopes". They are
        /// different claim names and must not be swapped.
        /// </summary>
        public const string ApiTokenScopesKey = "scope";
    }

    public static class ApiTokenClaimScopes
    {
        public const string ScopesKey = "scopes";
    }

    public static class ApiTokenScopes
    {
        public const string QFormApiScope = "qform_api";
    }

    public static class FlowToken
    {
        public const string TenantId = "tenant_id";
        public const string FlowId = "flow_id";
    }

    public static class GuestToken
    {
        public const string Email = "email";
        public const string FlowStepId = "flow_step_id";
        public const string FlowStepToId = "flow_step_to_id";
        public const string TwoFactorAuthentication = "two_factor_authentication";
    }

    public static class QformToken
    {
        /// <summary>
        /// This aliases the flow token's claim, so both kinds of token carry the tenant under
        /// "tenant_id".
        /// </summary>
        public const string TenantId = FlowToken.TenantId;
        public const string UserId = "user_id";
    }

    public static class FinalizeWaitingStepToken
    {
        public const string TemplateStepId = "template_step_id";
    }
}
