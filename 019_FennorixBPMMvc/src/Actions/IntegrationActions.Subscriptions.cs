using System.Threading.Tasks;

namespace Fennorix.BPM.Mvc.Actions
{
    public partial class IntegrationActions
    {
        /// <summary>
        /// The settings a client subscribes to push notifications with (the Firebase sender's configuration), null without one.
        /// </summary>
        public Task<string> GetSubscriptionsSettings() => SessionManager.Connector.GetAsync<string>("GetFirebaseConfiguration");
    }
}
