/*
 * Extension readers for JWT payload claims that return a default instead of throwing.
 * GetValueOrDefault falls back to the given default when the key is missing or not convertible to
 * T. GetGuidOrEmpty reads the claim as a string and returns Guid.Empty when it is absent or not a
 * valid GUID.
 */
using Microsoft.IdentityModel.JsonWebTokens;

using System;

namespace Fennorix.Common.Security;

public static class JwtHelper
{
    private static readonly JsonWebTokenHandler tokenHandler = new();

    public static T GetValueOrDefault<T>(this JsonWebToken jwt, string key, T defaultValue = default)
    {
        if (jwt.TryGetPayloadValue<T>(key, out var value))
            return value;
        else
            return defaultValue;
    }

    public static Guid GetGuidOrEmpty(this JsonWebToken jwt, string key)
    {
        if (jwt.TryGetPayloadValue(key, out string value))
        {
            if (Guid.TryParse(value, out Guid output))
                return output;
        }

        return Guid.Empty;
    }
}
