using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Qframework.Common;

namespace Fennorix.BPM.Mvc
{
    public static partial class BPMPropertiesHelper
    {
        /// <summary>
        /// The events a version handles (<paramref name="selected"/>) among those it may handle (<paramref name="availableEvents"/>).
        /// </summary>
        public static EventSelectorPropertyModel CreateEventSelectorProperty(string name, string label, string group, int position, ItemScope scope,
            List<string> availableEvents, List<SelectListItem> selected, string value, Guid packageId)
        {
            // A null or empty label turns RenderLabel off. ControlType is always List, and
            // position becomes the tab order.
            return new EventSelectorPropertyModel
            {
                Name = name, Label = label, GroupName = group, TabOrder = position, Scope = scope, ControlType = ControlType.List, RenderLabel = !string.IsNullOrEmpty(label),
                AvailableEvents = availableEvents, ListOptions = selected, Value = value, CurrentPackageId = packageId
            };
        }
    }
}
