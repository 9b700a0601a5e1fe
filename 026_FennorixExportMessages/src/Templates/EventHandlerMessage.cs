using System;

namespace Fennorix.Export.Messages.Templates
{
    /// <summary>An exported event handler of a template.</summary>
    [Serializable]
    public class EventHandlerMessage
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Configuration { get; set; }
    }
}
