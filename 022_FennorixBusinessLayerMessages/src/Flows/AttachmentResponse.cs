using System;
using System.Collections.Generic;
using Qframework.BusinessLayer.Messages.Interaction;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// An attachment of a flow with its content, as it is downloaded.
    /// </summary>
    [Serializable]
    public class AttachmentResponse : AttachmentMessageBase
    {
        public Guid FlowId { get; set; }

        public string Description { get; set; }

        public Guid? CheckedOutBy { get; set; }

        public List<int> Versions { get; set; } = new List<int>();

        /// <summary>
        /// The stored size of the current version's content, in bytes, and its date.
        /// </summary>
        public long Size { get; set; }

        public DateTime Created { get; set; }

        public string CreatedByName { get; set; }

        public string ModifiedByName { get; set; }
    }
}
