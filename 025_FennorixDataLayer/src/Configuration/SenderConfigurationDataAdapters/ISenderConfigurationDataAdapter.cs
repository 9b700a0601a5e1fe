using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Configuration;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Configuration.SenderConfigurationDataAdapters
{
    /// <summary>
    /// Holds per-tenant custom sender configurations, including the enabled flag that the queries
    /// below filter on.
    /// </summary>
    public interface ISenderConfigurationDataAdapter : IDataAdapter<CustomSenderConfiguration>
    {
        /// <summary>
        /// This toggles the flag that GetAllEnabled and GetAllEnabledBySenderId read. A disabled
        /// sender drops out of both results.
        /// </summary>
        void SetEnabled(Guid notificationSenderId, bool isEnabled, DataAccessContext context);

        /// <summary>
        /// Gets all Enabled Senders.
        /// </summary>
        /// <param name="context">The context.</param>
        List<CustomSenderConfiguration> GetAllEnabled(DataAccessContext context);

        /// <summary>
        /// Gets all Enabled Senders by sender id
        /// </summary>
        /// <param name="senderId">The sender id.</param>
        /// <param name="context">The context.</param>
        List<CustomSenderConfiguration> GetAllEnabledBySenderId(Guid senderId, DataAccessContext context);
    }
}
