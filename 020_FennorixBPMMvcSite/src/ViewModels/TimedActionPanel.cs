/*
 * Builds the form panel for a timed action: a read-only title in the Design group and, under
 * Classification, a hidden reference id, a choice of action type, timer settings and addressees.
 * The constructor creates each property with a running position index before adding it to
 * Properties. A missing TimeInfo is replaced by a default from GetDefaultTimeInfo. The overridden
 * members fix the header style, the header's source property and the module name.
 */
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System;
using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    public class TimedActionPanel : SimpleFormModel
    {
        protected const string TimedActionConfigurationGroupName = "TimedActionConfiguration";
        protected const string HeaderGroupName = "Header";

        /// <summary>
        /// templateVersionId is handed only to the timer property, and addresseesIds only to the
        /// role picker.
        /// </summary>
        public TimedActionPanel(Guid id, ActionType actionType, Guid templateVersionId, TimeInfo timeInfo, List<Guid> addresseesIds, PanelType panelType)
        {
            AllowSave = true;
            PanelType = panelType;

            int i = 0;

            //DESIGN CLASIC
            AddGroup("Design", -1, string.Empty, true, true, true, true);
            AddGroup("Classification", 0, string.Empty, true, true, true, false);
            // Its position comes first in the index sequence, and HeaderPropertyName below names
            // it, so the two names must stay in step.
            PropertyModel designNameProperty = PropertiesHelper.CreateProperty("DesignName", string.Empty, "Design", i++, ItemScope.DesignReadOnly,
                Resources.TimedActionConfiguration, string.Empty, string.Empty, string.Empty);
            // Marks the title field with a data-blocked HTML attribute on top of its read-only
            // scope.
            designNameProperty.HtmlAttributes = new Dictionary<string, object>() { { "data-blocked", "true" } };
            // One button per action type is offered, and only the one equal to actionType starts
            // selected; any other value leaves none selected.
            List<CommandButtonItem> actionTypeList = new List<CommandButtonItem>();
            actionTypeList.Add(new CommandButtonItem()
            {
                Id = ActionType.Timed.ToString(),
                Title = GlobalizationHelper.GetFriendlyName(ActionType.Timed, Resources.ResourceManager),
                Selected = actionType == ActionType.Timed,
                Class = "inquiry-clock"
            });
            actionTypeList.Add(new CommandButtonItem()
            {
                Id = ActionType.Inquiry.ToString(),
                Title = GlobalizationHelper.GetFriendlyName(ActionType.Inquiry, Resources.ResourceManager),
                Selected = actionType == ActionType.Inquiry,
                Class = "inquiry-send"
            });
            actionTypeList.Add(new CommandButtonItem()
            {
                Id = ActionType.Notification.ToString(),
                Title = GlobalizationHelper.GetFriendlyName(ActionType.Notification, Resources.ResourceManager),
                Selected = actionType == ActionType.Notification,
                Class = "inquiry-email"
            });
            actionTypeList.Add(new CommandButtonItem()
            {
                Id = ActionType.Redirect.ToString(),
                Title = GlobalizationHelper.GetFriendlyName(ActionType.Redirect, Resources.ResourceManager),
                Selected = actionType == ActionType.Redirect,
                Class = "icon-transfer"
            });

            // Keeps the action id in the form as a hidden value so that it travels with the
            // submitted data.
            var timedActionRefIdModel = PropertiesHelper.CreateProperty("TimedActionRefId", string.Empty, "Classification", i++, ItemScope.Hidden, id.ToString());
            var actionTypeModel = PropertiesHelper.CreateButtonProperty("ActionClass", Resources.ActionClass + ":", "Classification", actionTypeList, i++, ItemScope.Runtime);

            // A null timeInfo is replaced by a default, so the timer property always receives a
            // value.
            timeInfo = timeInfo ?? GetDefaultTimeInfo();
            var timeInfoModel = BPMPropertiesHelper.CreateTimeInfoProperty("TimerInformation", Resources.TimerInformation + ":", "Classification", i++, ItemScope.Runtime, templateVersionId, timeInfo, false);
            var addressees = BPMPropertiesHelper.CreateRoleProperty("Addressees", Resources.Addressees + ":", "Classification", addresseesIds, i++, ItemScope.Runtime);

            Properties.Add(designNameProperty);
            Properties.Add(timedActionRefIdModel);
            Properties.Add(actionTypeModel);

            Properties.Add(timeInfoModel);
            Properties.Add(addressees);
        }

        /// <summary>
        /// The default is a one-day offset counted in days, using the server's local time at the
        /// moment the panel is built as its reference.
        /// </summary>
        private TimeInfo GetDefaultTimeInfo()
        {
            return new TimeInfo(
                Common.TimeInfoType.Environmentual, //type
                DateTime.Now, //reference
                new TimeSpan(1, 0, 0, 0), //offset-value
                false,
                Guid.Empty, // timeMagnitude
                Common.TimeUnit.Days); //timeUnit
        }

        public override string HeaderClass
        {
            get
            {
                return "bpm-timedaction";
            }
        }

        /// <summary>
        /// Points the header at the DesignName property created in the constructor.
        /// </summary>
        public override string HeaderPropertyName
        {
            get
            {
                return "DesignName";
            }
        }

        public override string ModuleName
        {
            get
            {
                return "StateMachineEditor";
            }
        }
    }
}
