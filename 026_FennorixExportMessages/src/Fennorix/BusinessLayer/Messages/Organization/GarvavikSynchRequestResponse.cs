using System;
using Fennorix.Export.Messages.Organization;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// An organization model to import under NodeId. It stands in this assembly, which references
    /// the business-layer messages, because the organization model it carries is an export message.
    /// </summary>
    [Serializable]
    public class GarvavikSynchRequestResponse : BaseRequestWithSession
    {
        public GarvavikSynchRequestResponse()
        {
        }

        public GarvavikSynchRequestResponse(Guid nodeId, bool deleteMissing, bool fixMissingReferences, OrganizationModelMessage data, bool updateCalendars)
        {
            NodeId = nodeId;
            DeleteMissing = deleteMissing;
            FixMissingReferences = fixMissingReferences;
            Data = data;
            UpdateCalendars = updateCalendars;
        }

        public Guid NodeId { get; set; }

        public bool DeleteMissing { get; set; }

        public bool FixMissingReferences { get; set; }

        public OrganizationModelMessage Data { get; set; }

        public bool UpdateCalendars { get; set; }
    }
}
