using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Configuration;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Configuration.SenderDataAdapters;
using Newtonsoft.Json;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Engine
{
    /// <summary>
    /// The session's tenant's senders as the system administrator reads, saves, enables and deletes
    /// them. A sender's settings are stored as the JSON of its type's configuration model; a
    /// password left blank keeps the stored one, and a restricted read leaves it out.
    /// </summary>
    public partial class NotificationAction
    {
        /// <summary>
        /// For a type with no model, configuration is null, so CustomConfig is the stored string as
        /// is and restricted leaves it unchanged.
        /// </summary>
        public NotificationSenderModel GetNotificationSenderModel(Guid notificationSenderId, bool restricted)
        {
            using (var context = new DataAccessContext())
            {
                NotificationSenderDataAdapter senders = TenantSenders();
                var sender = new NotificationSender { Id = notificationSenderId };
                senders.Fill(sender, context);
                SenderConfigurationModel configuration = ReadConfiguration(sender.Type, sender.Configuration);
                if (restricted)
                    configuration?.SetSenderConfigurationPassword(null);
                // A modelled configuration is written out again from the model, so a restricted
                // read answers JSON without the password.
                return new NotificationSenderModel
                {
                    Id = sender.Id,
                    ServiceName = sender.Name,
                    Type = sender.Type,
                    Enabled = sender.Enabled,
                    UseForExternalNotifications = senders.GetForExternalNotifications(context, false).Exists(item => item.Id == sender.Id),
                    CustomConfig = configuration == null ? sender.Configuration : JsonConvert.SerializeObject(configuration)
                };
            }
        }

        /// <summary>
        /// Saves the sender (a new one when its id is empty) and answers its id.
        /// </summary>
        public Guid UpdateNotificationSender(NotificationSenderModel model)
        {
            using (var context = new DataAccessContext())
            {
                NotificationSenderDataAdapter senders = TenantSenders();
                // An empty id makes a new sender; the id is returned so the caller can address it
                // afterwards.
                Guid id = model.Id == Guid.Empty ? Guid.NewGuid() : model.Id;
                string configuration = model.CustomConfig;
                SenderConfigurationModel given = ReadConfiguration(model.Type, configuration);
                if (given != null && given.NeedsToRetrieveStoredPassword())
                {
                    // Looks up the stored sender under the same id; a new sender has none, so the
                    // password stays null.
                    NotificationSender stored = senders.GetTenantNotificationSender(id, senders.TenantId, context);
                    // The stored JSON is read with the stored type, which can differ from the type
                    // now given.
                    given.SetSenderConfigurationPassword(stored == null ? null : ReadConfiguration(stored.Type, stored.Configuration)?.GetSenderConfigurationPassword());
                    configuration = JsonConvert.SerializeObject(given);
                }
                // The external-notifications flag is passed to Save alongside the sender, in the
                // same context.
                senders.Save(new NotificationSender { Id = id, Name = model.ServiceName, Type = model.Type, Enabled = model.Enabled, Configuration = configuration },
                    model.UseForExternalNotifications, context);
                return id;
            }
        }

        public void SetNotificationSenderEnabled(Guid notificationSenderId, bool enabled)
        {
            using (var context = new DataAccessContext())
            {
                TenantSenders().SetEnabled(notificationSenderId, enabled, context);
            }
        }

        public void DeleteNotificationSenders(List<Guid> notificationSenderIds)
        {
            using (var context = new DataAccessContext())
            {
                NotificationSenderDataAdapter senders = TenantSenders();
                // The id list must not be null. Each id is dropped in turn in the one context.
                notificationSenderIds.ForEach(id => senders.Drop(new NotificationSender { Id = id }, context));
            }
        }

        private NotificationSenderDataAdapter TenantSenders()
        {
            // A new adapter on each call, with the session's tenant set before any use.
            NotificationSenderDataAdapter senders = DataAdapterFactory.Instance.GetNotificationSenderDataAdapter();
            senders.TenantId = SessionTenantId;
            return senders;
        }

        /// <summary>
        /// The configuration model of the sender types the system admin site configures; null for the others.
        /// </summary>
        private static SenderConfigurationModel ReadConfiguration(SenderType type, string configuration)
        {
            // Only these four types have a model; any other type gives null, and callers then keep
            // the raw string.
            Type modelType = type == SenderType.GenericSmtp ? typeof(SMTPConfigurationModel)
                : type == SenderType.ExchangeWebServices ? typeof(ExchangeWSConfigurationModel)
                : type == SenderType.SPR ? typeof(ExtendedMAPIConfigurationModel)
                : type == SenderType.Firebase ? typeof(FcmPushNotificationConfigurationModel) : null;
            // Null or empty JSON gives null rather than a default model.
            return modelType == null || string.IsNullOrEmpty(configuration) ? null : (SenderConfigurationModel)JsonConvert.DeserializeObject(configuration, modelType);
        }
    }
}
