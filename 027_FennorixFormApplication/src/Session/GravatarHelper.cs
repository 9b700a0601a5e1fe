/*
 * Builds a Gravatar image URL from the configured endpoint and the lowercase hex MD5 of the
 * trimmed, lower-cased email, and d=404 asks for a 404 instead of a default image.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Security.Cryptography;
using System.Text;


namespace Fennorix.Form.Application.Session;

public static class GravatarHelper
{
    public static string GetGravatarUrl(string? userEmail, IConfiguration? configuration)
    {
        // A null or empty email leaves the hash empty, so only the endpoint plus the query is
        // returned.
        var hash = string.Empty;

        if (!string.IsNullOrEmpty(userEmail))
        {
            using var md5 = MD5.Create();
            var hashBytes = md5.ComputeHash(Encoding.Default.GetBytes(userEmail.Trim().ToLower()));
            hash = BitConverter.ToString(hashBytes).Replace("-", "").ToLowerInvariant();
        }

        return configuration.GetValue<string>("Endpoints:Gravatar") + $"{hash}?d=404";
    }
}
