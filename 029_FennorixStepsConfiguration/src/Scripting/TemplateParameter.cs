using System;

namespace Fennorix.Steps.Configuration.Scripting
{
    /// <summary>
    /// A template parameter (a connection or a setting of the package), as a script sees it.
    /// </summary>
    [Serializable]
    public class TemplateParameter
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
