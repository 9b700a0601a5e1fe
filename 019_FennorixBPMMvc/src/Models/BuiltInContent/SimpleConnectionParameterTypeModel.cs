using System;

namespace Fennorix.BPM.Mvc.Models.BuiltInContent
{
    /// <summary>
    /// A connection parameter type's id and name, for the type pickers.
    /// </summary>
    public class SimpleConnectionParameterTypeModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
