using System.Threading.Tasks;

namespace Fennorix.Steps.RunTime.Integrations.OAuth
{
    public interface IOAuthService
    {
        Task<GetAccessTokenResponse> GetAccessToken(string refreshToken);
    }
}
