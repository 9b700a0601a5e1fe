/*
 * Serializable data holder that pairs a FlowResponse with an attachment's Guid, name and integer
 * version, with no logic.
 */
namespace Fennorix.BusinessLayer.Messages.Organization.References
{
    using System;

    using Fennorix.BusinessLayer.Messages.Flows;

    [Serializable]
    public class AttachmentReference
    {
        public FlowResponse Flow { get; set; }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public int Version { get; set; }
    }
}
