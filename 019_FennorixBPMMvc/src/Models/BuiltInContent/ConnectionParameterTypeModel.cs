using System;

namespace Fennorix.BPM.Mvc.Models.BuiltInContent
{
    /// <summary>
    /// The type of connection parameter a built-in integration's version uses.
    /// </summary>
    public class ConnectionParameterTypeModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
