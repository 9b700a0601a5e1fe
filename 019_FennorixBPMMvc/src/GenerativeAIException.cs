using System;
using Fennorix.Common;
using Qframework.Common.Exceptions;

namespace Fennorix.BPM.Mvc
{
    /// <summary>
    /// The AI function refused a generation; the status says how the attempt is recorded.
    /// </summary>
    public class GenerativeAIException : FunctionalException
    {
        private readonly AITemplateGenerationStatus status;

        public GenerativeAIException(AITemplateGenerationStatus status, string message, Exception innerException) : base(message, innerException)
        {
            this.status = status;
        }

        public AITemplateGenerationStatus GetGenerationStatus()
        {
            return status;
        }
    }
}
