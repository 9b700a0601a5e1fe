/*
 * Exception type signalling a missing process, carrying a message and optionally the inner
 * exception that caused it.
 */
namespace Fennorix.Integrations.TuID.Exceptions
{
    using System;

    public class ProcessNotFoundException : Exception
    {
        public ProcessNotFoundException(string message) : base(message)
        {
        }
        public ProcessNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
