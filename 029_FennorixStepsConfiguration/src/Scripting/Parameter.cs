using System;

namespace Fennorix.Steps.Configuration.Scripting
{
    /// <summary>
    /// A parameter of the script's thread, by name.
    /// </summary>
    [Serializable]
    public class Parameter
    {
        public string Name { get; set; }

        public object Value { get; set; }
    }
}
