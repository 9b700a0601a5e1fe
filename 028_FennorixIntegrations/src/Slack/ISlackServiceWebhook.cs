/*
 * Defines posting a JSON message through the channel webhook URL given to
 * InitializeChannelWebhook.
 */
using System.Threading.Tasks;

namespace Fennorix.Integrations.Slack
{
    public interface ISlackServiceWebhook
    {
        Task PostMessage(string json);

        void InitializeChannelWebhook(string webhookUrl);
    }
}
