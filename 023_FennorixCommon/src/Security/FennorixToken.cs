/*
 * Base type for HMAC-SHA256 signed JWTs issued and read with one shared key. Building one from a
 * string first checks the signature, then fills properties through the overridable ReadClaims,
 * then rejects an expired ValidTo. GetJwt goes the other way: it builds a descriptor through the
 * overridable GetDescriptor and signs it. Subclasses add their own claims by overriding both hooks
 * and calling the base first. Expiry is ValidTo when set, otherwise now plus MaxDuration.
 */
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

using Qframework.Common;
using Qframework.Common.Configuration;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fennorix.Common.Security;

public abstract partial class FennorixToken
{
    public string Scope { get; set; }

    public DateTime? ValidTo { get; set; }

    /// <summary>
    /// Used for expiry only when ValidTo is null; subclasses override it to set their lifetime.
    /// </summary>
    public virtual TimeSpan MaxDuration { get; }

    private static readonly JsonWebTokenHandler tokenHandler = new();

    /// <summary>
    /// Read once when the type initializes and shared by signing and validation, so a token
    /// validates only against the same configured key.
    /// </summary>
    private static readonly SymmetricSecurityKey SigningKey = new(SystemConfiguration.Instance.GetSecurityKey("qframe"));

    public FennorixToken(string token)
    {
        // The signature is checked before any claim is read, so properties are never filled from a
        // token that fails validation.
        Validate(token);

        var jwt = new JsonWebToken(token);

        ReadClaims(jwt);
        // Runs after ReadClaims because it needs ValidTo, which is read there.
        ValidateClaims();
    }

    public string GetJwt()
    {
        var descriptor = GetDescriptor();

        return tokenHandler.CreateToken(descriptor);
    }

    /// <summary>
    /// With ValidTo cleared, the next GetJwt sets expiry to now plus MaxDuration instead of keeping
    /// the old expiry.
    /// </summary>
    public void ResetDuration() =>
        ValidTo = null;

    /// <summary>
    /// Example: ValidTo null, MaxDuration 15 minutes and now 10:00 give Expires 10:15. The claims
    /// dictionary starts with the scope so that overrides can Add their own keys.
    /// </summary>
    protected virtual SecurityTokenDescriptor GetDescriptor() => new()
    {
        NotBefore = TimestampFactory.Instance.UTCNow,
        Expires = ValidTo ?? TimestampFactory.Instance.UTCNow.Add(MaxDuration),
        SigningCredentials = GetSigningCredentials(),
        Claims = new Dictionary<string, object>
        {
            { JwtConstants.ApiTokenSettings.ApiTokenScopesKey, Scope }
        }
    };

    protected virtual void ReadClaims(JsonWebToken jwt)
    {
        // A token without an exp claim yields the default DateTime, which is mapped to null so
        // that ValidateClaims skips it and reissuing uses MaxDuration.
        ValidTo = jwt.ValidTo == new DateTime() ? null : jwt.ValidTo;
        Scope = jwt.GetValueOrDefault<string>(JwtConstants.ApiTokenSettings.ApiTokenScopesKey);
    }

    /// <summary>
    /// Validates actual values of claims.
    /// </summary>
    protected void ValidateClaims()
    {
        if (ValidTo.HasValue)
        {
            // Compared against the same TimestampFactory clock that GetDescriptor uses when
            // issuing.
            if (ValidTo.Value < TimestampFactory.Instance.UTCNow)
                throw new ExpiredTokenException();
        }
    }

    private SigningCredentials GetSigningCredentials() =>
            new(SigningKey, SecurityAlgorithms.HmacSha256);

    /// <summary>
    /// Checks signatures and other necessary hashes that the data have not been altered during transport.
    /// </summary>
    private static void Validate(string token)
    {
        // Only the signing key is checked; audience and issuer are not. Lifetime checking keeps
        // the library default, so an expired token fails here.
        var validationParameters = new TokenValidationParameters
        {
            IssuerSigningKey = SigningKey,
            ValidateIssuerSigningKey = true,
            ValidateAudience = false,
            ValidateIssuer = false
        };

        // Runs the asynchronous validation on the thread pool and blocks for the result, which
        // lets the constructor stay synchronous.
        var validationTask = Task.Run(() => tokenHandler.ValidateTokenAsync(token, validationParameters));
        var validationResult = validationTask.Result;

        if (validationResult.IsValid)
            return;

        // Expired and malformed failures get their own exceptions; every other failure, including
        // a signature mismatch, becomes InvalidTokenException.
        if (validationResult.Exception is SecurityTokenExpiredException)
            throw new ExpiredTokenException();
        else if (validationResult.Exception is SecurityTokenMalformedException)
            throw new MalformedTokenException();
        else
            throw new InvalidTokenException();
    }
}
