using System;

namespace Qframework.BackEnd.Pipeline
{
    /// <summary>
    /// Represents a method able to dispatch a request directed to a specific action
    /// </summary>
    /// <param name="request">The action request object</param>
    /// <param name="actionId">A unique identification of the action being requested</param>
    /// <param name="actionName">The name of the action being requested</param>
    /// <returns>The action response object</returns>
    public delegate object PipelineDispatcherHandler(object request, Guid actionId, string actionName);
}
