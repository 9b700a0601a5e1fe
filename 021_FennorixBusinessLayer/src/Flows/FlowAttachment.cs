using System;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// A file attached to a flow; its content is read on demand.
    /// </summary>
    public class FlowAttachment : FlowItem
    {
        public FlowAttachment()
        {
        }

        public FlowAttachment(Flow flow)
        {
            Flow = flow;
        }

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

        public DateTime TimeCreated { get { return Created; } set { Created = value; } }

        public DateTime? TimeLastModified { get; set; }

        public User CreatedBy { get; set; }

        public User ModifiedBy { get; set; }

        public DateTime? CheckoutDate { get; set; }

        /// <summary>
        /// The step, or the step's addressee, the attachment was added in.
        /// </summary>
        public FlowStep FlowStep { get; set; }

        public FlowStepTo FlowStepTo { get; set; }

        /// <summary>
        /// The data item, and the position of its value, that refers to the attachment.
        /// </summary>
        public Guid? RefDataId { get; set; }

        public int? RefDataInstance { get; set; }

        /// <summary>
        /// What a save of the attachment does: Created inserts it, Changed overwrites it, Deleted removes it.
        /// </summary>
        public ItemStatus Status { get; set; }
    }
}
