using System;

namespace Fennorix.DataLayer
{
    /// <summary>
    /// What a data adapter method does with the context's connection when it ends.
    /// </summary>
    public enum ConnectionState
    {
        Close
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ConnectionHandlingAttribute : Attribute
    {
        public ConnectionHandlingAttribute(ConnectionState state)
        {
            State = state;
        }

        public ConnectionState State { get; private set; }
    }
}
