/*
 * Defines Slack bot calls: set a user OAuth token, list channels and post JSON messages.
 */
using System.Threading.Tasks;

namespace Fennorix.Integrations.Slack
{
    public interface ISlackServiceBotUser
    {
        Task<ChannelList> ListChannels();

        Task<string> PostMessage(string json);

        void InitializeBotUser(string userOAuthToken);
    }
}
