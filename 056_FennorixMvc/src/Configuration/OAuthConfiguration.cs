namespace Fennorix.Mvc.Configuration
{
    /// <summary>
    /// An OAuth 2 authorization-code client: the provider's authorization and token addresses and
    /// what this site asks for. AuthorizationUrl ends where the query begins ("...?").
    /// </summary>
    public class OAuthConfiguration
    {
        public string AuthorizationUrl { get; set; }
        public string TokenUrl { get; set; }
        public string ResponseType { get; set; } = "code";
        public string RedirectUri { get; set; }
        public string ClientId { get; set; }
        public string Scope { get; set; }
        public string State { get; set; }
    }
}
