using System;
using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// An action a flow step fired (a notification, reminder, alert...) and its addressees.
    /// </summary>
    public class FlowStepActionModel
    {
        public Guid Id { get; set; }
        public ActionType ActionClass { get; set; }
        public DateTime TimeFired { get; set; }
        public List<FlowStepActionToModel> FlowStepActionTos { get; set; } = new List<FlowStepActionToModel>();
    }
}
