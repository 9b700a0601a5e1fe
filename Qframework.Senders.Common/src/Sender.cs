using System;
using Qframework.BackEnd.Messages;

namespace Qframework.Senders.Common
{
    /// <summary>
    /// Base of the senders that deliver notifications over one channel, holding its connection
    /// until disposed.
    /// </summary>
    public abstract class Sender : IDisposable
    {
        public abstract void SendMessage(NotificationMessage message);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
