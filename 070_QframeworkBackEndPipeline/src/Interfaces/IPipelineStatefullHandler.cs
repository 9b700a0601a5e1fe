using System;

using Qframework.Common.Exceptions;

using Qframework.BackEnd.Pipeline.Properties;


namespace Qframework.BackEnd.Pipeline.Interfaces
{
    /// <summary>
    /// Defines the action for a pipeline handler for pipelines which are activated by an action according to its (pipeline) pending list of handlers execution
    /// </summary>
    public interface IPipelineStatefullHandler
    {
        #region Methods
        /// <summary>
        /// Preforms the execution of an stateful action handler
        /// </summary>
        /// <param name="request">The pipeline request object</param>
        /// <param name="pendingPipeline">The next stages to execute</param>
        /// <param name="actionName">The action name</param>
        /// <param name="actionId">A unique identification of the action being requested</param>
        /// <param name="abort">A flag indicating if the pipeline was aborted by an exception</param>
        /// <returns>The pipeline pipeline execution result</returns>
        object Execute(object request, PipelineStage[] pendingPipeline, string actionName, Guid actionId, ref bool abort);
        #endregion Methods
    }
}
