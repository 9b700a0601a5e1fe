/*
 * Builds the property models the template items' panels render, mostly by calling the shared
 * PropertiesHelper factories and then adjusting what they return. The check box and the container
 * are built directly and show their label only when one is given. A parameters table is created
 * editable, with Add and Remove buttons. SetReadonlyParametersTableProperty then strips a table
 * made by CreateParametersTableProperty, so it must run after that call. AddGroup turns a
 * collapsed flag into the expanded flag the underlying overload takes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc
{
    /// <summary>
    /// The properties of the template items' panels (data domains, roles, parameters) in the forms
    /// those panels ask for.
    /// </summary>
    public static partial class BPMPropertiesHelper
    {
        /// <summary>
        /// Forwards every argument unchanged. Left out, they give the Form scope, 0 decimals, no
        /// minimum or maximum and no value.
        /// </summary>
        public static NumericPropertyModel CreateNumericProperty(string name, string label, string groupName, int tabOrder, ItemScope scope = ItemScope.Form, int decimals = 0,
            decimal? min = null, decimal? max = null, decimal? value = null)
        {
            return PropertiesHelper.CreateNumericProperty(name, label, groupName, tabOrder, scope, decimals, min, max, value);
        }

        /// <summary>
        /// A check box that shows <paramref name="subcomponent"/> while it is ticked.
        /// </summary>
        public static BPMComplexCheckboxModel CreateComplexCheckBoxProperty(string name, string label, string group, int position, ItemScope scope, bool mandatory = false,
            bool readOnly = false, PropertyModel subcomponent = null, bool disabled = false, bool useCamelCase = false, bool mandatoryAllowValue = false)
        {
            var property = new BPMComplexCheckboxModel
            {
                Name = name, Label = label, GroupName = group, TabOrder = position, Scope = scope, ControlType = ControlType.CheckBox,
                RenderLabel = !string.IsNullOrEmpty(label), Subcomponent = subcomponent
            };
            // A mandatory check box is marked only by an HTML required attribute, so the rendered
            // input is what asks for it.
            if (mandatory)
                property.HtmlAttributes["required"] = "required";
            return property;
        }

        public static BPMPropertiesContainerModel CreatePropertiesContainerProperty(string name, string label, string group, int position, ItemScope scope)
        {
            // The container's control type is List, and it renders its label only for a non-empty
            // label, as the check box does.
            return new BPMPropertiesContainerModel { Name = name, Label = label, GroupName = group, TabOrder = position, Scope = scope, ControlType = ControlType.List, RenderLabel = !string.IsNullOrEmpty(label) };
        }

        /// <summary>
        /// The members of a template role, each chosen, in a selector of security members.
        /// </summary>
        public static GenericSelectorPropertyModel CreateRoleMemberSelectorProperty(string name, string label, string group, List<TemplateRoleMemberModel> values, int position,
            ItemScope scope, bool showCheckBoxInHeader, bool editable, bool allowMultipleItems, Guid templateRoleId)
        {
            // A null list of members becomes an empty selector. Each member becomes an item whose
            // value is its id as a string and whose text is its name, and every item starts
            // selected.
            var property = PropertiesHelper.CreateGenericSelectorProperty(name, label, group,
                (values ?? new List<TemplateRoleMemberModel>()).Select(member => new SelectListItem { Value = member.Id.ToString(), Text = member.Name, Selected = true }).ToList(), position, scope);
            property.AllowMultiple = allowMultipleItems;
            return property;
        }

        /// <summary>
        /// Adds the group to the panel: collapsed or not, with or without a toggle and a header.
        /// </summary>
        public static FormGroupModel AddGroup(this SimpleFormModel form, string name, int order, string description, bool initiallyCollapsed, bool allowGroupToggle, bool highlightHeader, bool showHeader)
        {
            // The flag is inverted on the way through: initiallyCollapsed true passes false as the
            // expanded argument, so the group opens closed.
            return form.AddGroup(name, order, description, !initiallyCollapsed, allowGroupToggle, showHeader);
        }

        /// <summary>
        /// The parameters of an integration or a bot in an editable table of their names.
        /// </summary>
        public static TablePropertyModel CreateParametersTableProperty(string name, string propertyName, string groupName, int position, ItemScope scope,
            List<TemplateIntegrationParameterModel> initialValue)
        {
            // Rows are keyed by parameter name, and a null initial value gives an empty table.
            // Each row is a dictionary holding only Id and Name.
            var table = PropertiesHelper.CreateTableProperty(name, propertyName, groupName, position, scope, uniqueId: "Name",
                dataList: (initialValue ?? new List<TemplateIntegrationParameterModel>()).Select(parameter => new Dictionary<string, object> { { "Id", parameter.Id }, { "Name", parameter.Name } }).ToList());
            // The Id column is hidden but stays in every row, so an edited row keeps the id of its
            // parameter.
            table.Columns.Add(new ColumnModel { Field = "Id", Visible = false });
            table.Columns.Add(new ColumnModel { Field = "Name", Title = Qframework.Web.Mvc.Properties.Resources.Name, Editable = new EditableColumnModelExtension() });
            // Only Add is marked KeepAlways. Remove carries no such flag.
            table.CustomActions = new Dictionary<string, Dictionary<string, ItemActionModel>>
            {
                { "Buttons", new Dictionary<string, ItemActionModel>
                    {
                        { "Add", new ItemActionModel { Name = "Add", IconClass = "fa-plus", type = ItemActionType.AddSpecificItem, KeepAlways = true } },
                        { "Remove", new ItemActionModel { Name = "Remove", IconClass = "fa-trash-o", type = ItemActionType.AddSpecificItem } }
                    }
                }
            };
            return table;
        }

        /// <summary>
        /// The parameters table shows its names only: no actions, no editors.
        /// </summary>
        public static void SetReadonlyParametersTableProperty(TablePropertyModel table)
        {
            // An empty actions dictionary removes both buttons, and clearing each column's
            // Editable turns off inline editing of Name.
            table.CustomActions = new Dictionary<string, Dictionary<string, ItemActionModel>>();
            table.Columns.ForEach(column => column.Editable = null);
        }
    }
}
