using System;
using Fennorix.BusinessLayer.Configuration;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Configuration.SenderConfigurationDataAdapters;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Engine
{
    /// <summary>
    /// The session's tenant's own settings of a sender (table custom_sender_configuration), stored as the
    /// JSON of the sender type's configuration model; a password left blank keeps the stored one, and a
    /// restricted read leaves it out.
    /// </summary>
    public partial class NotificationAction
    {
        /// <summary>
        /// With restricted, the password is cleared from the answer. When the tenant has no row for
        /// the sender, Enabled is false and Configuration is null.
        /// </summary>
        public CustomSenderConfigurationModel GetCustomSenderConfiguration(Guid notificationSenderId, bool restricted)
        {
            using (var context = new DataAccessContext())
            {
                var sender = new NotificationSender { Id = notificationSenderId };
                // Fill loads the sender's type, which chooses the model the stored JSON is read
                // into.
                TenantSenders().Fill(sender, context);
                CustomSenderConfiguration stored = TenantSenderConfigurations().GetBySenderId(notificationSenderId, context);
                SenderConfigurationModel configuration = stored == null ? null : ReadConfiguration(sender.Type, stored.Configuration);
                if (restricted)
                    configuration?.SetSenderConfigurationPassword(null);
                return new CustomSenderConfigurationModel { SenderId = sender.Id, Type = sender.Type, Enabled = stored != null && stored.Enabled, Configuration = configuration };
            }
        }

        /// <summary>
        /// Stores the tenant's settings of the sender (configuration: the JSON of its type's model).
        /// </summary>
        public void UpdateCustomSenderConfiguration(Guid notificationSenderId, bool enabled, JToken configuration)
        {
            using (var context = new DataAccessContext())
            {
                var sender = new NotificationSender { Id = notificationSenderId };
                TenantSenders().Fill(sender, context);
                SenderConfigurationDataAdapter configurations = TenantSenderConfigurations();
                CustomSenderConfiguration stored = configurations.GetBySenderId(notificationSenderId, context);
                // A JSON null token counts as no configuration, so nothing is read and no password
                // is carried over.
                string json = configuration == null || configuration.Type == JTokenType.Null ? null : configuration.ToString(Formatting.None);
                SenderConfigurationModel given = ReadConfiguration(sender.Type, json);
                if (given != null && given.NeedsToRetrieveStoredPassword())
                {
                    // A password left blank takes the one in this tenant's stored row; with no row
                    // it stays null.
                    given.SetSenderConfigurationPassword(stored == null ? null : ReadConfiguration(sender.Type, stored.Configuration)?.GetSenderConfigurationPassword());
                    // Written out again so that the stored JSON holds the carried-over password;
                    // otherwise the JSON is stored as sent.
                    json = JsonConvert.SerializeObject(given);
                }
                // The existing row's id is reused so Update overwrites that row; a new id is made
                // only when the tenant has no row yet.
                configurations.Update(new CustomSenderConfiguration { Id = stored?.Id ?? Guid.NewGuid(), SenderId = sender.Id, Type = sender.Type, Enabled = enabled, Configuration = json }, context);
            }
        }

        private SenderConfigurationDataAdapter TenantSenderConfigurations()
        {
            return DataAdapterFactory.Instance.GetSenderConfigurationDataAdapter(SessionTenantId);
        }
    }
}
