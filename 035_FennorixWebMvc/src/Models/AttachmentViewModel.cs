using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// An attachment of a flow or task as the attachment lists show it.
    /// </summary>
    public class AttachmentViewModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Version { get; set; }
        public string TimeLastModified { get; set; }
        public int Size { get; set; }
        public Guid ModifiedBy { get; set; }
        public string ModifiedByName { get; set; }
    }
}
