using System;

namespace Qframework.Client.Interfaces
{
    /// <summary>
    /// Untyped form: the caller names the expected response Type and casts the returned object.
    /// </summary>
    public interface IBackEndRequesterUntyped
    {
        /// <summary>
        /// Executes a synchronous request against the server
        /// </summary>
        /// <param name="actionName">Name of the action to send</param>
        /// <param name="request">Request to send</param>
        /// <param name="responseType">Response type expected to receive</param>
        /// <returns>And object instance of the type expected</returns>
        object ExecuteSync(string actionName, object request, Type responseType);
    }

    /// <summary>
    /// Typed form: the request and response types are fixed by the generic parameters, so no cast
    /// is needed.
    /// </summary>
    public interface IBackEndRequesterStronglyTyped<TRequestType, TResponseType>
    {
        TResponseType ExecuteSync(string actionName, TRequestType request);
    }
}
