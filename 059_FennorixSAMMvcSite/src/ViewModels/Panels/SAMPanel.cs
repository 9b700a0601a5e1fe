using Fennorix.SAM.Mvc.Helpers;
using Fennorix.SAM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System;
using System.Collections.Generic;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// Describes a common panel for all sam related entities to manage
    /// </summary>
    public abstract class SAMPanel : SimpleFormModel
    {
        #region Constants

        protected const string GeneralGroupName = "General";
        protected const string HeaderGroupName = "Header";

        // The fields of the extended property tables' rows.
        protected const string Key = "Key";
        protected const string Text = "Text";
        protected const string DataType = "DataType";
        protected const string ListValues = "ListValues";

        #endregion

        #region Private methods

        /// <summary>
        /// Adds the header group
        /// </summary>
        protected void AddHeaderGroupName()
        {
            // Order -1 keeps the header group ahead of the General group, which uses 0.
            Groups.Add(HeaderGroupName, new FormGroupModel(-1, HeaderGroupName, string.Empty));
        }

        /// <summary>
        /// Adds the general properties group
        /// </summary>
        /// <param name="description">General group description</param>
        /// <param name="isCollapsible">Indicates if the element can be collapsed</param>
        protected virtual void AddGeneralGroupName(string description, bool isCollapsible = true)
        {
            // Adding a General group twice throws, since Groups is keyed by name.
            Groups.Add(GeneralGroupName, new FormGroupModel(0, GeneralGroupName, description) { ShowInRightPanel = true, IsCollapsible = isCollapsible });
        }

        /// <summary>
        /// Adds the general properties group at the given order, with no description
        /// </summary>
        protected void AddGeneralGroupName(int order, bool isCollapsible = true)
        {
            Groups.Add(GeneralGroupName, new FormGroupModel(order, GeneralGroupName, string.Empty) { ShowInRightPanel = true, IsCollapsible = isCollapsible });
        }

        /// <summary>
        /// Adds the property that represents the name of the panel
        /// </summary>
        /// <param name="name">The entity name</param>
        /// <param name="scope">The scope for the new property</param>
        /// <param name="namePropertyClass">The css class for the name property</param>
        protected virtual void AddNameProperty(string name, ItemScope scope= ItemScope.All, string namePropertyClass = "panelTitle")
        {
            // The title uses HeaderPropertyName, so each subclass decides the property name the
            // view looks up.
            PropertyModel titleProperty = PropertiesHelper.CreateProperty(HeaderPropertyName, string.Empty, HeaderGroupName, 0, scope, name, string.Empty, string.Empty);
            titleProperty.HtmlAttributes = new Dictionary<string, object>() { { "class", namePropertyClass } };

            Properties.Add(titleProperty);
        }

        /// <summary>
        /// Adds the id property
        /// </summary>
        /// <param name="id">The entity id</param>
        /// <param name="tabOrder">The tab order</param>
        protected void AddIdProperty(Guid id, int tabOrder)
        {
            // NotVisible scope keeps the id in the form without showing it.
            Properties.Add(PropertiesHelper.CreateProperty("id", Qframework.Web.Mvc.Properties.Resources.Id, GeneralGroupName, tabOrder, ItemScope.NotVisible,
                            id.ToString(), string.Empty));
        }

        /// <summary>
        /// Adds the description property to the general group
        /// </summary>
        /// <param name="description">The entity description</param>
        /// <param name="tabOrder">The tab order</param>
        protected void AddDescriptionProperty(string description, int tabOrder)
        {
            Properties.Add(PropertiesHelper.CreateProperty("entityDescription", Qframework.Web.Mvc.Properties.Resources.Description, GeneralGroupName, tabOrder, ItemScope.Panel,
                 description, string.Empty));
        }

        /// <summary>
        /// Creates a button to the entity panel
        /// </summary>
        /// <param name="name">The name of the entity</param>
        /// <param name="resource">The resource used as the button text</param>
        /// <param name="tabOrder">The tab order of the property</param>
        protected void AddButton(string name, string resource, int tabOrder)
        {
            PropertyModel buttonProperty = PropertiesHelper.CreateButtonProperty(name, string.Empty, GeneralGroupName, GetButton(name, resource), tabOrder, ItemScope.Panel, string.Empty, string.Empty);
            // CSS class is the button name with a lowercased first letter, e.g. "SaveButton" gives
            // "saveButton".
            buttonProperty.HtmlAttributes = new Dictionary<string, object>() { { "class", GetButtonCssClassName(name) } };

            Properties.Add(buttonProperty);
        }

        /// <summary>
        /// Creates the button list item
        /// </summary>
        /// <param name="id">The button id</param>
        /// <param name="resource">The resource to use as the button text</param>
        /// <returns></returns>
        private List<CommandButtonItem> GetButton(string id, string resource)
        {
            return new List<CommandButtonItem> { new CommandButtonItem { Text = resource, Id = id } };
        }
        
        /// <summary>
        /// Returns the css class name for button
        /// </summary>
        /// <param name="name">The base name for button class</param>
        /// <returns></returns>
        private string GetButtonCssClassName(string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                return string.Empty;
            }
            // Only the first character changes; the rest is kept as is, so "A" becomes "a".
            return name[0].ToString().ToLower() + name.Substring(1, name.Length - 1);
        }

        #endregion
    }
}
