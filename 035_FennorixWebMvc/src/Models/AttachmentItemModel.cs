using System;
using System.Collections.Generic;
using Qframework.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// An attachment of a flow with its versions, as the flow's attachments list shows it.
    /// </summary>
    public class AttachmentItemModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Version { get; set; }
        public int Size { get; set; }
        public SimpleUserModel CreatedBy { get; set; }
        public SimpleUserModel ModifiedBy { get; set; }
        public DateTime TimeLastModified { get; set; }
        public AttachAccess Permissions { get; set; }
        public List<AttachmentVersionModel> Versions { get; set; } = new List<AttachmentVersionModel>();
    }
}
