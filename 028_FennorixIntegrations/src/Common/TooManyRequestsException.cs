using System;

// ReSharper disable once CheckNamespace
namespace Fennorix.Integrations.Common
{
    /// <summary>
    /// An exception indicating a too many request issue.
    /// </summary>
    [Serializable]
    public class TooManyRequestsException : BadRequestException
    {
        /// <inheritdoc />
        public TooManyRequestsException() { }

        /// <inheritdoc />
        public TooManyRequestsException(string message) : base(message) { }
    }
}
