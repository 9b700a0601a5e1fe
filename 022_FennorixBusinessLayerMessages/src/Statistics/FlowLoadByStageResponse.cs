using System;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Messages.Statistics
{
    /// <summary>
    /// The number of active flows in a stage of a template.
    /// </summary>
    [Serializable]
    public class FlowLoadByStageResponse
    {
        public Guid TemplateId { get; set; }
        public Guid StageId { get; set; }
        public StageStatus Status { get; set; }
        public long Count { get; set; }
        public string Name { get; set; }
    }
}
