using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Fennorix.Steps.RunTime.Integrations.OAuth
{
    /// <summary>
    /// One implementation per storage provider, obtained through
    /// OAuthIntegrationHelper.GetOAuthService.
    /// </summary>
    public interface IOAuthService
    {
        /// <summary>
        /// Obtains repository's access token from refresh token.
        /// </summary>
        /// <returns>Access token</returns>
        Task<GetAccessTokenResponse> GetAccessToken(string refreshToken);
    }
}
