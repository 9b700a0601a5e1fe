/*
 * Serializable pair of refresh token and authorized user; both default to null.
 */
using System;

namespace Fennorix.Common.OAuth;

[Serializable]
public class OAuthFieldValueModel
{
    public string RefreshToken { get; set; }

    public string AuthorizedUser { get; set; }
}
