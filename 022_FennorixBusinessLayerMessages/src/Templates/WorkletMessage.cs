using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>A worklet of a template: a reusable group of steps the designer offers as one step.</summary>
    [Serializable]
    public class WorkletMessage
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Configuration { get; set; }
    }
}
