using System;

namespace Fennorix.Steps.Configuration.Scripting
{
    /// <summary>
    /// A role of the running flow, as a script sees it.
    /// </summary>
    [Serializable]
    public class Role
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
