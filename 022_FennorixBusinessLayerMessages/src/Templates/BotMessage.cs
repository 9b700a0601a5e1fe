/*
 * Describes a bot by id, name and description, with the Guid it is executable by, its parameters,
 * scope, notification settings and timeout, each a nested message type.
 */
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class BotMessage
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid ExecutableBy { get; set; }
        public List<ParameterMessage> Parameters { get; set; }
        public ScopeMessage Scope { get; set; }
        public BotNotificationMessage Notification { get; set; }
        public TimeInfoMessage Timeout { get; set; }
    }
}
