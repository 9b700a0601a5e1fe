using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// The page shown after a task is answered.
    /// </summary>
    public class RespondedTaskModel
    {
        public Guid FlowStepId { get; set; }
        public Guid FlowStepToId { get; set; }
        public string ConfirmationMessageToUser { get; set; }
    }
}
