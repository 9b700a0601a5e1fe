using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Fennorix.Common;

namespace Fennorix.Steps.Design.Controls
{
    /// <summary>
    /// The flow events a template version handles: every event, the handled ones checked.
    /// </summary>
    public class CtrlEventMapper : UserControl
    {
        private readonly CheckedListBox _events = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public CtrlEventMapper()
        {
            // Items are the boxed enum values in declaration order, so the casts back to
            // FlowEventType hold.
            _events.Items.AddRange(Enum.GetValues(typeof(FlowEventType)).Cast<object>().ToArray());
            Controls.Add(_events);
        }

        public void SetHandledEventsList(List<FlowEventType> handledEvents)
        {
            // Every item is set, so events absent from the list are unchecked; a null list throws.
            for (int i = 0; i < _events.Items.Count; i++)
                _events.SetItemChecked(i, handledEvents.Contains((FlowEventType)_events.Items[i]));
        }

        public List<FlowEventType> GetHandledEventsList()
        {
            return _events.CheckedItems.Cast<FlowEventType>().ToList();
        }
    }
}
