/*
 * Mutable holder for an OAuth refresh token, the authorized user and the sender type. Both strings
 * start empty rather than null.
 */
using Qframework.Common;

using System;

namespace Fennorix.Common.OAuth;

public class OAuthConfigurationValueModel
{
    public OAuthSenderType SenderType { get; set; }

    public string RefreshToken { get; set; } = String.Empty;

    public string AuthorizedUser { get; set; } = String.Empty;
}
