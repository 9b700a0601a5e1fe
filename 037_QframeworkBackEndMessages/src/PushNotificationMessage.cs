/*
 * Adds to NotificationMessage the list of subscriptions it is meant for.
 */
using System;
using System.Collections.Generic;

namespace Qframework.BackEnd.Messages
{
    [Serializable]
    public class PushNotificationMessage : NotificationMessage
    {
        /// <summary>
        /// The list stays null until it is assigned, because nothing here creates it.
        /// </summary>
        private List<NotificationSubscriptionMessage> _subscriptionTokens;

        public List<NotificationSubscriptionMessage> SubscriptionTokens
        {
            get { return _subscriptionTokens; }
            set { _subscriptionTokens = value; }
        }
    }
}
