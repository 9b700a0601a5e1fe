/*
 * Serializable data holder that pairs a FlowResponse with a flow stage's Guid, name and
 * StageStatus; the status type comes from Qframework.Common.
 */
namespace Fennorix.BusinessLayer.Messages.Organization.References
{
    using System;

    using Fennorix.BusinessLayer.Messages.Flows;
    using Qframework.Common;

    [Serializable]
    public class FlowStageToReference
    {
        public FlowResponse Flow { get; set; }

        public Guid FlowStageId { get; set; }

        public string StageName { get; set; }

        public StageStatus StageStatus { get; set; }
    }
}
