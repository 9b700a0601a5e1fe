using System;
using Qframework.BackEnd.Pipeline.Properties;
using Qframework.Common.Exceptions;

namespace Qframework.BackEnd.Pipeline
{
    /// <summary>
    /// Represents an abstraction of the dispatching mechanism used by the framework to execute actions
    /// </summary>
    public interface IPipelineDispatcher
    {
        #region Methods
        object DispatchInternal(object request, Guid actionId, string actionName);
        T DispatchInternal<T>(Guid actionId, string actionName, object request);
        /// <summary>
        /// This is the entry used by ServiceInterface.DispatchAction, with a new operation id for
        /// each request.
        /// </summary>
        object Dispatch(object request, Guid actionId, string actionName);
        /// <summary>
        /// Through abort, stateful handlers and the dispatcher report to the caller that the
        /// remaining stages stopped.
        /// </summary>
        object ExecuteActionAndPipelineHandlers(object request, PipelineStage[] pendingPipeline, string actionName, Guid actionId, ref bool abort);
        #endregion Methods
    }
}
