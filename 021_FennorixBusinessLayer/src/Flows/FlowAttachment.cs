using System;
using Fennorix.BusinessLayer.Organization;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// A file attached to a flow; its content is read on demand.
    /// </summary>
    public class FlowAttachment : FlowItem
    {
        public Flow Flow { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public byte[] Content { get; set; }

        public long ContentSize { get; set; }

        public byte[] CheckoutContent { get; set; }

        public long CheckoutContentSize { get; set; }

        public int AttachVersion { get; set; }

        public Guid StorageId { get; set; }

        public User CheckedOutBy { get; set; }

        public DateTime Created { get; set; }
    }
}
