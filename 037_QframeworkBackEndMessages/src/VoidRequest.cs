using System;

namespace Qframework.BackEnd.Messages
{
    /// <summary>
    /// The request of an operation that takes nothing but the session.
    /// </summary>
    [Serializable]
    public class VoidRequest : BaseRequestWithSession
    {
    }
}
