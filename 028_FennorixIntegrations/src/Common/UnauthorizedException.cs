using System;

// ReSharper disable once CheckNamespace
namespace Fennorix.Integrations.Common
{
    /// <summary>
    /// An exception indicating an unauthorized request.
    /// </summary>
    [Serializable]
    public class UnauthorizedException : BadRequestException
    {
        /// <inheritdoc />
        public UnauthorizedException() { }
        
        /// <inheritdoc />
        public UnauthorizedException(string message) : base(message) { }
    }
}
