/*
 * Pairs a template id, stage id and stage status with a count and a name.
 */
using System;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Statistics
{
    public class FlowLoadByStage
    {
        public Guid TemplateId { get; set; }
        public Guid StageId { get; set; }
        public StageStatus Status { get; set; }
        /// <summary>
        /// Count is a long, not an int as in FlowLoad.
        /// </summary>
        public long Count { get; set; }
        public string Name { get; set; }
    }
}
