using System;

namespace Fennorix.Export.Messages.Templates
{
    /// <summary>An exported integration a template calls.</summary>
    [Serializable]
    public class IntegrationMessage
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
