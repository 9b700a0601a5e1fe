using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A version of an attachment: its number, who made it, in which step and when.
    /// </summary>
    public class AttachmentVersionModel
    {
        public int Id { get; set; }
        public SimpleUserModel CreatedBy { get; set; }
        public FlowStepModel FlowStep { get; set; } = new FlowStepModel();
        public DateTime Created { get; set; }
        public DateTime? TimeLastModified { get; set; }
    }
}
