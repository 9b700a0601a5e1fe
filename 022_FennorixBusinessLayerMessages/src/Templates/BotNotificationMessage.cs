/*
 * Pairs a bot notification type with a queue path string; BotMessage carries it as its
 * Notification.
 */
using Fennorix.BusinessLayer.Models;
using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class BotNotificationMessage
    {
        public Common.BotNotificationType NotificationType { get; set; }
        public string QueuePath { get; set; }
    }
}
