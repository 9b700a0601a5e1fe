using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>A validation a package declares: its expression and error message stand in its configuration.</summary>
    [Serializable]
    public class ValidationMessage
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Configuration { get; set; }
    }
}
