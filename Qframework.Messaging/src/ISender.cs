using System;
using System.Net;
using Qframework.BackEnd.Messages;

namespace Qframework.Messaging
{
    /// <summary>
    /// A sender of notifications over one channel (mail, SMS...), made by its listener from the
    /// sender's configuration text.
    /// </summary>
    public interface ISender
    {
        TimeSpan TimeOut { get; set; }

        void Initialize(string senderInitializationString, SecurityProtocolType securityProtocolType);

        void LogOn();

        void LogOff();

        bool CanSendMessage(NotificationMessage message);

        void SendMessage(NotificationMessage message);

        string SendMessageWithResponse(NotificationMessage message);
    }
}
