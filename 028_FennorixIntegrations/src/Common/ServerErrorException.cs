using System;

// ReSharper disable once CheckNamespace
namespace Fennorix.Integrations.Common
{
    /// <summary>
    /// An exception indicating a server error.
    /// </summary>
    [Serializable]
    public class ServerErrorException : IntegrationException
    {
        /// <inheritdoc />
        public ServerErrorException() { }

        /// <inheritdoc />
        public ServerErrorException(string message) : base(message) { }
    }
}
