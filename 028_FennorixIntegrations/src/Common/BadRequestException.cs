using System;

namespace Fennorix.Integrations.Common
{
    /// <summary>
    /// An exception indicating a bad request.
    /// </summary>
    [Serializable]
    public class BadRequestException : IntegrationException
    {
        /// <inheritdoc />
        public BadRequestException() { }

        /// <inheritdoc />
        public BadRequestException(string message) : base(message) { }
    }
}
