using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// The event handlers of a step or version: the events it handles (the handler's id as value,
    /// the event's name as text) and the events it may handle.
    /// </summary>
    public class EventSelectorPropertyModel : PropertyModel
    {
        public List<SelectListItem> ListOptions { get; set; } = new List<SelectListItem>();

        public List<string> AvailableEvents { get; set; } = new List<string>();

        public Guid CurrentPackageId { get; set; }
    }
}
