using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;

namespace Qframework.Messaging
{
    /// <summary>
    /// What a sender listener publishes over .NET Remoting: the engine hands it each notification
    /// with the configuration of the sender to send it through. A sender is made once per sender
    /// configuration and kept logged on (in renew-session mode it logs on and off around each
    /// message).
    /// </summary>
    public class SenderEndpoint : MarshalByRefObject
    {
        private readonly SenderListener listener;
        private readonly Dictionary<Guid, ISender> senders = new Dictionary<Guid, ISender>();

        public SenderEndpoint(SenderListener listener)
        {
            this.listener = listener;
        }

        public string SenderType
        {
            get { return listener.SenderType; }
        }

        public void Send(NotificationRemotingMessage message, SenderConfigurationMessage configuration)
        {
            ISender sender;
            lock (senders)
            {
                if (!senders.TryGetValue(configuration.SenderId, out sender))
                {
                    sender = listener.MakeSender(configuration.Configuration);
                    if (configuration.TimeOut > 0)
                        sender.TimeOut = TimeSpan.FromSeconds(configuration.TimeOut);
                    senders[configuration.SenderId] = sender;
                }
            }
            lock (sender)
            {
                if (listener.RenewsSessions)
                    sender.LogOn();
                try
                {
                    sender.SendMessage(message.Notification);
                }
                finally
                {
                    if (listener.RenewsSessions)
                        sender.LogOff();
                }
            }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
