using System;

namespace Qframework.BackEnd.Pipeline.Interfaces
{
    /// <summary>
    /// Defines the action for the pipeline handler for befores actions handler which are activated by an action before its->action execution
    /// </summary>
    public interface IPipelineBeforeHandler
    {
        #region Methods
        /// <summary>
        /// This operation executes the action handler actual functionality
        /// </summary>
        /// <param name="request">Action request</param>
        /// <param name="actionName">Action name</param>
        /// <param name="actionId">Action id</param>
        /// <param name="stageType">The stage type in which this action handler is being executed</param>
        /// <returns>True if the execution must continue or should be aborted</returns>
        bool ExecuteBefore(object request, string actionName, Guid actionId, PipelineStageType stageType);
        #endregion Methods
    }
}
