using Microsoft.IdentityModel.Tokens;

using System;

namespace Fennorix.Common.Security;

/// <summary>
/// Form API token; its one-minute lifetime keeps any leaked copy short-lived.
/// </summary>
public class QformToken : FennorixToken
{
    public QformToken()
    {
    }

    public QformToken(string token) : base(token)
    {
    }

    public Guid TenantId { get; set; }

    public Guid UserId { get; set; }

    protected override SecurityTokenDescriptor GetDescriptor()
    {
        var descriptor = base.GetDescriptor();

        descriptor.Claims.Add(JwtConstants.QformToken.TenantId, TenantId);
        descriptor.Claims.Add(JwtConstants.QformToken.UserId, UserId);

        // For security reasons this token might not be trusted for resources that do not check for scope due to backward compatibility. 
        // Hence introducing a new token scope while we have a plan to extend other services to be scope aware.
        descriptor.Claims[JwtConstants.ApiTokenSettings.ApiTokenScopesKey] = JwtConstants.ApiTokenScopes.QFormApiScope;
        // The scope is written under both scope keys, so services reading either key see the form
        // scope.
        descriptor.Claims.Add(JwtConstants.ApiTokenClaimScopes.ScopesKey, JwtConstants.ApiTokenScopes.QFormApiScope);

        return descriptor;
    }

    /// <summary>
    /// TenantId is read from the flow-token key; it matches what GetDescriptor writes only while
    /// both constants hold the same name.
    /// </summary>
    protected override void ReadClaims(Microsoft.IdentityModel.JsonWebTokens.JsonWebToken jwt)
    {
        base.ReadClaims(jwt);

        TenantId = jwt.GetGuidOrEmpty(JwtConstants.FlowToken.TenantId);
        UserId = jwt.GetGuidOrEmpty(JwtConstants.QformToken.UserId);
    }

    public override TimeSpan MaxDuration => TimeSpan.FromMinutes(1);
}
