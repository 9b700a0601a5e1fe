using Qframework.BackEnd.Pipeline.Properties;
using Qframework.Common.Exceptions;

namespace Qframework.BackEnd.Pipeline
{
    /// <summary>
    /// Represents the pipeline stage type in terms of the executing context
    /// </summary>
    public enum PipelineStageType
    {
        /// <summary>
        /// Indicates the stage is considered to be run before the execution of the action
        /// </summary>
        Before,

        /// <summary>
        /// Indicates the stage is considered to be run during the action execution
        /// </summary>
        Executing,

        /// <summary>
        /// Indicates the stage is considered to be run after the execution of the action
        /// </summary>
        After,

        /// <summary>
        /// Indicates the stage is considered to be run when an unhandled exception has been thrown
        /// </summary>
        Aborting
    }
}
