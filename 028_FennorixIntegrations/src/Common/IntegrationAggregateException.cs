using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Fennorix.Integrations.Common
{
    /// <inheritdoc />
    [Serializable]
    public class IntegrationAggregateException : AggregateException
    {
        /// <inheritdoc />
        public IntegrationAggregateException()
        {
        }

        /// <inheritdoc />
        public IntegrationAggregateException(string message) 
            : base(message)
        {
        }

        /// <inheritdoc />
        public IntegrationAggregateException(string message, Exception innerException) 
            : base(message, innerException)
        {
        }

        /// <inheritdoc />
        public IntegrationAggregateException(IEnumerable<Exception> innerExceptions) 
            : base(innerExceptions)
        {
        }

        /// <inheritdoc />
        public IntegrationAggregateException(string message, IEnumerable<Exception> innerExceptions) 
            : base(message, innerExceptions)
        {
        }
    }
}
