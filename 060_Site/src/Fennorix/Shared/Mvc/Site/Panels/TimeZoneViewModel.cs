/*
 * Builds a time zone settings panel, all within its constructor. It enables collapsing and saving,
 * adds two groups, then adds three items: an edit trigger, a warning text and a time zone
 * combobox. The third argument of each item names the group it joins.
 */
namespace Fennorix.Shared.Mvc.Site.Panels
{
    using System.Collections.Generic;
    using Fennorix.Mvc.Configuration;
    using Fennorix.Shared.Mvc.Site.Properties;
    using Qframework.Common;
    using Qframework.Web.Mvc;
    using Qframework.Web.Mvc.Models;
    using Qframework.Web.Mvc.Models.CustomProperties;

    /// <summary>
    /// Time zone view model
    /// </summary>
    public class TimeZoneViewModel : SimpleFormModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimeZoneViewModel"/> class. 
        /// </summary>
        public TimeZoneViewModel()
        {
            this.AllowCollapse = true;
            this.AllowSave = true;
            this.HeaderIconClass = "assets/Images/settings48_static.svg";
            this.ModuleName = "Fennorix.Shared.TimeZoneConfiguration";
            // Running order counter: the edit property takes 0 and the combobox takes 1, while the
            // warning passes a fixed 0 in its own group.
            var position = 0;
            this.HeaderPropertyName = "EditTimeZone";

            this.AddGroup("EditTimeZone", -1, "EditTimeZone", true, true, true, true);
            this.AddGroup("TimeZoneWarning", 0, "TimeZoneWarning", true, true, true, true);

            var property = PropertiesHelper.CreateProperty("EditTimeZone", string.Empty, "EditTimeZone", position++, ItemScope.Columns3, Resources.EditTimeZone, string.Empty, string.Empty, string.Empty);
            // Clicking this property runs the page-level script function editTimeZone.
            property.HtmlAttributes = new Dictionary<string, object> { { "onclick", "editTimeZone();" } };
            this.AddProperty(property);

            this.AddProperty(PropertiesHelper.CreateProperty("TimeZoneWarning", string.Empty, "TimeZoneWarning", 0, ItemScope.Columns3, Resources.TimeZoneWarning, string.Empty, string.Empty, string.Empty));

            // The combobox starts at the current user's stored time zone preference and sits in
            // the warning group next to the warning text.
            this.AddProperty(PropertiesHelper.CreateTimeZoneCombobox("TimeZoneCombobox", Qframework.Web.Shared.Resources.Properties.Resources.TimeZone + ": ", "TimeZoneWarning", position++, ItemScope.Columns6, UserTimeZoneInfo.GetTimeZonePreference()));
        }
    }
}
