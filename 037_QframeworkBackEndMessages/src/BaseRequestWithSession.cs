/*
 * Abstract base that gives request messages a SessionId to satisfy IRequestWithSession; an unset
 * value stays Guid.Empty.
 */
using System;
using Qframework.BackEnd.Messages.Interfaces;

namespace Qframework.BackEnd.Messages
{
    [Serializable]
    public abstract class BaseRequestWithSession : IRequestWithSession
    {
        private Guid _sessionId;

        public Guid SessionId
        {
            get { return _sessionId; }
            set { _sessionId = value; }
        }
    }
}
