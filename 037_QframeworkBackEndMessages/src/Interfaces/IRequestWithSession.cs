/*
 * Contract for requests that carry a session identifier that can be read and written.
 */
using System;


namespace Qframework.BackEnd.Messages.Interfaces
{
    public interface IRequestWithSession
    {
        Guid SessionId{ get; set;}
    }
}
