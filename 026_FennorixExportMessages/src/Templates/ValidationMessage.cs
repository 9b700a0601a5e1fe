using System;

namespace Fennorix.Export.Messages.Templates
{
    /// <summary>An exported validation of a template's data.</summary>
    [Serializable]
    public class ValidationMessage
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
