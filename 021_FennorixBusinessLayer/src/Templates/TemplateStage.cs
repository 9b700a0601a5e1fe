using System;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Templates
{
    /// <summary>
    /// A stage of a template: a named phase its flows go through, in order.
    /// </summary>
    public class TemplateStage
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

        public TemplateStage Copy(GuidCopyManager copyManager)
        {
            var copy = (TemplateStage)MemberwiseClone();
            copy.Id = copyManager.GetCopiedId(Id, copy);
            return copy;
        }
    }
}
