using System.Diagnostics.CodeAnalysis;

using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.BackEnd.Pipeline.Interfaces;
using Qframework.BackEnd.Pipeline.Configuration;
using Qframework.BackEnd.Pipeline.Properties;

namespace Qframework.BackEnd.Pipeline
{
    /// <summary>
    /// Defines action handlers activation moment on action execution
    /// </summary>
    public enum HandlerActivationMode
    {
        /// <summary>
        /// Indicates that the actionHandler will be executed before action execution
        /// </summary>
        Before,

        /// <summary>
        /// Indicates that the actionHandler will be executed after action execution
        /// </summary>
        After,

        /// <summary>
        /// Indicates that the actionHandler will be executed both before and after action execution
        /// </summary>
        BeforeAndAfter,

        /// <summary>
        /// Indicates that the actionHandler will be executed during action execution so it should receive a list of pending pipelines to execute
        /// </summary>
        StateFull
    }
}
