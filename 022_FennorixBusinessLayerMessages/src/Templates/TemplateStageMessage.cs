using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// A stage of a template.
    /// </summary>
    [Serializable]
    public class TemplateStageMessage
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int Order { get; set; }

        public int? Duration { get; set; }

        /// <summary>
        /// The stage's expected and maximum time, each a TimeInfo's XML.
        /// </summary>
        public string ExpectedTime { get; set; }

        public string MaximumTime { get; set; }
    }
}
