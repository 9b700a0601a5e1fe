using System;

// ReSharper disable once CheckNamespace
namespace Fennorix.Integrations.Common
{
    /// <summary>
    /// Base exception for errors raised by an integration.
    /// </summary>
    [Serializable]
    public class IntegrationException : Exception
    {
        /// <inheritdoc />
        public IntegrationException() { }

        /// <inheritdoc />
        public IntegrationException(string message) : base(message) { }

        /// <inheritdoc />
        public IntegrationException(string message, Exception innerException) : base(message, innerException) { }
    }
}
