using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;

namespace Qframework.Messaging
{
    /// <summary>
    /// What a sender listener publishes over .NET Remoting: the engine hands it each notification
    /// with the configuration of the sender to send it through. A sender is made once per sender
    /// configuration and kept logged on (in renew-session mode it logs on and off around each
    /// message): a sender whose stored settings change gets a new one.
    /// </summary>
    public class SenderEndpoint : MarshalByRefObject
    {
        private readonly SenderListener listener;
        private readonly Dictionary<string, ISender> senders = new Dictionary<string, ISender>();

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
            string key = configuration.SenderId + "\n" + configuration.Configuration;
            lock (senders)
            {
                if (!senders.TryGetValue(key, out sender))
                {
                    sender = listener.MakeSender(configuration.Configuration);
                    if (configuration.TimeOut > 0)
                        sender.TimeOut = TimeSpan.FromSeconds(configuration.TimeOut);
                    senders[key] = sender;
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
