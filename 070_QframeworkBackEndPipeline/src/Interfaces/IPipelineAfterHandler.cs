using System;

namespace Qframework.BackEnd.Pipeline.Interfaces
{
    /// <summary>
    /// Defines the action for the pipeline handler for afters actions handler which are activated by an action after its->action execution
    /// </summary>
    public interface IPipelineAfterHandler
    {
        #region Methods
        /// <summary>
        /// This operation executes the action handler actual functionality
        /// </summary>
        /// <param name="request">Action request</param>
        /// <param name="response">Action response</param>
        /// <param name="actionName">Action name</param>
        /// <param name="actionId">Action id</param>
        /// <param name="stageType">The stage type in which this action handler is being executed</param>
        /// <returns>True if the execution must continue or should be aborted</returns>
        bool ExecuteAfter(object request, object response, string actionName, Guid actionId, PipelineStageType stageType);
        #endregion Methods
    }
}
