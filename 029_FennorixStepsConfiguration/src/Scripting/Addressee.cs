using System;

namespace Fennorix.Steps.Configuration.Scripting
{
    /// <summary>
    /// One addressee a template step resolves to, as a script sees it.
    /// </summary>
    [Serializable]
    public class Addressee
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
