/*
 * Builds the panel where a user picks which flow events a template version handles. The
 * constructor sets the header and panel options, adds the header, handled-events and general
 * groups, then a header property and a container property tied to the version id. It gathers every
 * FlowEventType name as the candidate list, turns each existing handler on the version into a
 * select item, and passes both lists with the version id to a single event selector property.
 */
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Properties;
using Qframework.Web.Mvc.Models.CustomProperties;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Fennorix.Common;
using ItemScope = Qframework.Common.ItemScope;
using Resources = Fennorix.BPM.Mvc.Site.Properties.Resources;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class FlowEventHandlersPanel : BPMPanel
    {
        public FlowEventHandlersPanel(TemplateVersionModel version)
        {
            this.ModuleName = "TemplateConfiguration";
            this.HeaderPropertyName = Qframework.Common.Constants.PROPERTY_VALUE_HEADER;
            this.HeaderIconClass = Qframework.Common.Constants.PROPERTY_ICON_HEADER;
            this.AllowSave = true;
            this.AllowCollapse = false;
            this.ShowExpanded = true;
            // currentGroup is never incremented, so the container property and the event selector
            // both receive 0.
            var currentGroup = 0;

            AddHeaderGroupName();
            this.AddGroup(Constants.GROUP_EVENTAPPLIED, 0, Resources.HandledEvents, true, false, true);
            AddGeneralGroupName();
            AddHeaderProperty(Resources.EventHandlers, ItemScope.VersionLevel);
            AddContainerProperty(version.Id, currentGroup);
            List<string> eventNames = new List<string>();
            // Enum.GetNames returns every name of FlowEventType, so the candidate list includes
            // event types that already have a handler.
            foreach (string eventName in Enum.GetNames(typeof(FlowEventType)))
            {
                eventNames.Add(eventName);
            }
            List<SelectListItem> selectedEvents = new List<SelectListItem>();
            foreach (var item in version.HandledEvents)
            {
                // The value is the handler id and the text is the event type, so two handlers for
                // the same event type produce two items with the same text but different values.
                selectedEvents.Add(new SelectListItem()
                {
                    Value = item.EventHandlerId.ToString(),
                    Text = item.EventType.ToString()
                });
            }
            this.Properties.Add(BPMPropertiesHelper.CreateEventSelectorProperty("AvailableEvents", string.Empty, Constants.GROUP_EVENTAPPLIED, currentGroup, ItemScope.NonVersionLevel, eventNames, selectedEvents, string.Empty, version.Id));
        }
    }
}
