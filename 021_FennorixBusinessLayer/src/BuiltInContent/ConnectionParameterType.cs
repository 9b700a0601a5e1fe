using System;

namespace Fennorix.BusinessLayer.BuiltInContent
{
    /// <summary>
    /// The kind of connection parameter a built-in integration's version needs, in its group.
    /// </summary>
    public class ConnectionParameterType
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public Guid GroupId { get; set; }
    }
}
