// Stand-in for the SharePoint client object model (CSOM): principal resolution and SharePoint
// Online credentials. A principal is resolved against the site's users, then its groups, by login
// name, e-mail or title. The SharePoint Online sign-in service is not rebuilt: the credentials are
// offered as a plain network credential.
namespace Microsoft.SharePoint.Client
{
    using System;
    using System.Net;
    using System.Security;

    [Flags]
    public enum PrincipalType
    {
        None = 0,
        User = 1,
        SharePointGroup = 8,
        All = 15
    }

    [Flags]
    public enum PrincipalSource
    {
        None = 0,
        All = 15
    }

    public sealed class Group
    {
        private Group()
        {
        }
    }

    public sealed class SharePointOnlineCredentials : ICredentials
    {
        private readonly NetworkCredential credential;

        public SharePointOnlineCredentials(string username, SecureString password)
        {
            credential = new NetworkCredential(username, password);
        }

        public NetworkCredential GetCredential(Uri uri, string authType) => credential;
    }
}

namespace Microsoft.SharePoint.Client.Utilities
{
    using System.Linq;
    using Newtonsoft.Json.Linq;

    public sealed class PrincipalInfo
    {
        public int PrincipalId { get; internal set; }
    }

    public static class Utility
    {
        /// <summary>
        /// web, sources and usersContainer are ignored here; the CSOM method limits the search to
        /// the given sources and users container.
        /// </summary>
        public static ClientResult<PrincipalInfo> ResolvePrincipal(
            ClientRuntimeContext context,
            Web web,
            string input,
            PrincipalType scopes,
            PrincipalSource sources,
            Group usersContainer,
            bool inputIsEmailOnly)
        {
            var result = new ClientResult<PrincipalInfo>();
            context.AddQuery(() =>
            {
                var literal = OData.Literal(input);
                JToken match = null;
                if ((scopes & PrincipalType.User) != 0)
                {
                    var filter = inputIsEmailOnly
                        ? "Email eq " + literal
                        : "LoginName eq " + literal + " or Email eq " + literal + " or Title eq " + literal;
                    match = context.Get("web/siteusers?$filter=" + System.Uri.EscapeDataString(filter))["value"]?.FirstOrDefault();
                }

                if (match == null && !inputIsEmailOnly && (scopes & PrincipalType.SharePointGroup) != 0)
                {
                    match = context.Get("web/sitegroups?$filter=" + System.Uri.EscapeDataString("Title eq " + literal))["value"]?.FirstOrDefault();
                }

                result.Value = match == null ? null : new PrincipalInfo { PrincipalId = (int)match["Id"] };
            });
            return result;
        }
    }
}
