/*
 * Both overloads build the button through another CreateButtonProperty overload, then set the icon
 * classes (and, for the titled one, the tooltip) on the property it returns, so the values passed
 * here replace whatever that overload put in those fields.
 */
using System.Collections.Generic;
using Qframework.Common;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Qframework.Web.Mvc
{
    /// <summary>
    /// The command buttons of the template items' panels: one with its title and icon, one with the
    /// icon classes of its buttons with and without text.
    /// </summary>
    public static partial class PropertiesHelper
    {
        /// <summary>
        /// One icon serves buttons both with and without text, and the title becomes the button's
        /// tooltip.
        /// </summary>
        public static ButtonPropertyModel CreateButtonProperty(string name, string value, string groupName, List<CommandButtonItem> items, int tabOrder, string title, string icon,
                                                               ItemScope visibility, KeepActiveButtons keepActiveButtons)
        {
            var property = CreateButtonProperty(name, value, groupName, items, tabOrder, visibility, keepActiveButtons: keepActiveButtons);
            property.ToolTip = title;
            property.IconClassWithText = icon;
            property.IconClassWithoutText = icon;
            return property;
        }

        /// <summary>
        /// Unlike the titled overload, it takes separate icon classes for buttons with and without
        /// text, and it sets no tooltip.
        /// </summary>
        public static ButtonPropertyModel CreateButtonProperty(string id, string value, string group, List<CommandButtonItem> items, int position, string iconClassWithText,
                                                               string iconClassWithoutText, ItemScope scope)
        {
            var property = CreateButtonProperty(id, value, group, items, position, scope);
            property.IconClassWithText = iconClassWithText;
            property.IconClassWithoutText = iconClassWithoutText;
            return property;
        }
    }
}
