/*
 * Builds the property-editor panel for one template data item from a TemplateDataModel. The
 * constructor registers the header, general, advanced, presentation and dependencies groups. It
 * then fills Properties with text, combo, selector, boolean, numeric, list and table entries.
 * Helper methods fill the "Type" list with data-source and default-value items plus an edit
 * action, and fill the "ParametersRefence" table with one row per model parameter. Client
 * behaviour is wired through callback names built from ModuleName, and SetReadOnlyMode later walks
 * the finished Properties list to strip saving, editing and actions.
 */
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models.CustomProperties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    public class TemplateDataPanel : Fennorix.BPM.Mvc.Site.ViewModels.Panels.BPMPanel
    {
        public TemplateDataPanel(TemplateDataModel model, bool isReadOnly, bool isNewElement)
        {
            // pos is post-incremented for each property, so entries in the general, presentation
            // and advanced groups get increasing, distinct order values (0, 1, 2, …); the
            // dependencies table uses a fixed 0 instead.
            int pos = 0;
            Guid domainId = model.DataDomainId;

            // Upper bound passed to the TabOrder numeric input, whose lower bound is 0.
            int TAB_ORDER_MAX_DEFAULT = 100;

            // Every callback string below is prefixed with ModuleName, for example
            // "TemplateDataBaseService.GetGroupNames", so changing it renames all of them.
            this.ModuleName = "TemplateDataBaseService";
            this.HeaderIconClass = "fa-object-ungroup";
            this.HeaderPropertyName = Fennorix.BPM.Mvc.Site.Properties.Resources.Name;

            this.AllowSave = !isReadOnly;
            // Save-and-clean is offered only for a new element that is editable; an existing
            // element can only be saved.
            this.AllowSaveAndClean = !isReadOnly && isNewElement;

            AddHeaderGroupName();

            AddGeneralGroupName(Fennorix.BPM.Mvc.Site.Properties.Resources.General);

            AddGroup("advanced", 1, Fennorix.BPM.Mvc.Site.Properties.Resources.Advanced, false);
            AddGroup("presentation", 2, Fennorix.BPM.Mvc.Site.Properties.Resources.Presentation);
            AddGroup("dependencies", 3, Fennorix.BPM.Mvc.Site.Properties.Resources.Dependencies);

            AddHeaderProperty(model.Name, Qframework.Common.ItemScope.allForReadOnly);

            // Id and ContainerId use onlyForReadOnly scope and take the first two order positions.
            Properties.Add(BPMPropertiesHelper.CreateProperty("ContainerTransactionID", "ContainerTransactionID", this.TextGroupIdName, pos++, Qframework.Common.ItemScope.onlyForReadOnly, model.Id.ToString(), string.Empty));

            Properties.Add(BPMPropertiesHelper.CreateProperty("ContainerId", "ContainerId", this.TextGroupIdName, pos++, Qframework.Common.ItemScope.onlyForReadOnly, model.ContainerId.ToString(), string.Empty));

            Properties.Add(BPMPropertiesHelper.CreateProperty("Description", Qframework.Web.Mvc.Properties.Resources.Description + ":", this.TextGroupIdName, pos++, Qframework.Common.ItemScope.all, model.Description, string.Empty));

            // The combo is seeded only with the current DataDomainId; its options come from the
            // GetDomainComboProperties callback named here.
            Properties.Add(PropertiesHelper.CreateDynamicComboBoxProperty("DataDomainId", Qframework.Web.Mvc.Properties.Resources.Domain + ":", this.TextGroupIdName, this.ModuleName + ".GetDomainComboProperties", pos++, null, Qframework.Common.ItemScope.allForReadOnly, domainId.ToString(), false, string.Empty));
            Properties.Add(BPMPropertiesHelper.CreateProperty("DataDomainName", "DataDomainName", this.TextGroupIdName, pos++, Qframework.Common.ItemScope.onlyForReadOnly, model.DataDomainName, string.Empty));

            // A null group name becomes an empty string, so the selector always has exactly one
            // seed item equal to the current value; further names come from the GetGroupNames
            // callback.
            string groupName = model.GroupName ?? string.Empty;
            var items = new List<SelectListItem>() { new SelectListItem() { Value = groupName, Text = groupName } };
            var groupNameProperty = PropertiesHelper.CreateGenericSelectorProperty("GroupName", Fennorix.BPM.Mvc.Site.Properties.Resources.GroupName + ":", this.TextGroupIdName, items, pos++, Qframework.Common.ItemScope.all, string.Empty, false, true, ModuleName + ".GetGroupNames", false, string.Empty);
            groupNameProperty.DefaultValue = groupName;
            groupNameProperty.HtmlAttributes = new Dictionary<string, object>()
            {
                { "data-inputtag", "true" }
            };
            Properties.Add(groupNameProperty);

            // Same pattern as GroupName: one seed item from the current LineBlock (null becomes
            // empty), remaining names from GetLineBlockNames, and the same data-inputtag
            // attribute.
            string lineBlock = model.LineBlock ?? string.Empty;
            var lineBlockItems = new List<SelectListItem>() { new SelectListItem() { Value = lineBlock, Text = lineBlock } };
            var lineBlockProperty = PropertiesHelper.CreateGenericSelectorProperty("LineBlock", Fennorix.BPM.Mvc.Site.Properties.Resources.LineBlock + ":", this.TextGroupIdName, lineBlockItems, pos++, Qframework.Common.ItemScope.all, string.Empty, false, true, ModuleName + ".GetLineBlockNames", false, string.Empty);
            lineBlockProperty.HtmlAttributes = new Dictionary<string, object>()
            {
                { "data-inputtag", "true" }
            };
            lineBlockProperty.DefaultValue = lineBlock;
            Properties.Add(lineBlockProperty);

            Properties.Add(PropertiesHelper.CreateBooleanProperty("IsArray", Fennorix.BPM.Mvc.Site.Properties.Resources.IsMultivalued, this.TextGroupIdName, pos++, Qframework.Common.ItemScope.all, model.IsArray));

            Properties.Add(BPMPropertiesHelper.CreateProperty("Label", Fennorix.BPM.Mvc.Site.Properties.Resources.Label + ":", "presentation", pos++, Qframework.Common.ItemScope.all, model.Label, Fennorix.BPM.Mvc.Site.Properties.Resources.LabelDescription));
            // TabOrder accepts 0 through TAB_ORDER_MAX_DEFAULT, which is 100; the model's current
            // value is shown as the initial value.
            Properties.Add(BPMPropertiesHelper.CreateNumericProperty("TabOrder", Fennorix.BPM.Mvc.Site.Properties.Resources.TabOrder + ":", "presentation", pos++, Qframework.Common.ItemScope.allForReadOnly, 0, 0, (decimal)TAB_ORDER_MAX_DEFAULT, model.TabOrder, Fennorix.BPM.Mvc.Site.Properties.Resources.TabOrderDescription));

            Properties.Add(BPMPropertiesHelper.CreateTextAreaProperty("ToolTip", Fennorix.BPM.Mvc.Site.Properties.Resources.ToolTip + ":", "presentation", pos++, Qframework.Common.ItemScope.all, model.ToolTip, Fennorix.BPM.Mvc.Site.Properties.Resources.ToolTipDescription));

            // The Type list is created with an empty label and must be filled by LoadListProperty
            // before it is added to Properties.
            var listProperty = BPMPropertiesHelper.CreateListProperty("Type", string.Empty, "advanced", pos++, Qframework.Common.ItemScope.all);
            this.LoadListProperty(model, listProperty);
            this.Properties.Add(listProperty);

            // Shown only in read-only scope; a null DefaultValueForNewInstance becomes an empty
            // string.
            Properties.Add(BPMPropertiesHelper.CreateProperty("DefaultValue", "DefaultValue", "advanced", pos++, Qframework.Common.ItemScope.onlyForReadOnly, model.DefaultValueForNewInstance ?? string.Empty, string.Empty));

            TablePropertyModel tableProperty = PropertiesHelper.CreateTableProperty("ParametersRefence", string.Empty, "dependencies", 0, Qframework.Common.ItemScope.all);
            LoadTableProperty(model, tableProperty);
            this.Properties.Add(tableProperty);
        }

        /// <summary>
        /// Turns off search, double-click and click-to-select, then defines three columns. Only
        /// DataId gets an editor: a select2 whose Source "dataSources" is the same name as the item
        /// type registered in the Type list. Its empty text is the HTML-encoded "None" label.
        /// </summary>
        private static void LoadTableProperty(TemplateDataModel model, TablePropertyModel list)
        {
            list.ShowSearch = false;
            list.EnableDoubleClickForDefaultAction = false;
            list.ClickToSelect = false;
            list.UniqueId = string.Empty;
            list.Columns.Add(new ColumnModel("DataName", Fennorix.BPM.Mvc.Site.Properties.Resources.Parameter, "textFormat"));
            list.Columns.Add(new ColumnModel("Direction", Fennorix.BPM.Mvc.Site.Properties.Resources.Direction, "enumFormat"));
            list.Columns.Add(new ColumnModel("DataId", Fennorix.BPM.Mvc.Site.Properties.Resources.AppData, null)
            {

                Editable = new EditableColumnModelExtension
                {
                    Type = "select2",
                    Source = "dataSources",
                    Emptytext = HttpUtility.HtmlEncode("<em class='不'>" + Fennorix.BPM.Mvc.Site.Properties.Resources.None + "</em>"),
                    SelectTextOnShow = false
                }
            });

            // Each parameter becomes one row dictionary keyed by the column field names; an empty
            // Parameters collection yields an empty table.
            list.DataList = model.Parameters.Select(e =>
            {
                var item = new Dictionary<string, object>();

                item.Add("DataName", e.Name);
                item.Add("Direction", e.Direction);
                item.Add("DataId", e.DataId);

                return item;
            })
            .ToList();
        }

        /// <summary>
        /// Order matters: the get/set callbacks are set first, then the two item types are
        /// registered, then values are loaded, and finally an Edit action is attached to
        /// dataSources items. That action passes the model's ContainerId as "containerId".
        /// </summary>
        private void LoadListProperty(TemplateDataModel model, ListPropertyModel list)
        {
            list.CustomGetValue = ModuleName + ".OnGetListValue";
            list.CustomSetValue = ModuleName + ".OnSetListValue";

            LoadListPropertyType(list, "dataSources", Fennorix.BPM.Mvc.Site.Properties.Resources.DefaultValueShort + ":");
            LoadListPropertyType(list, "defaultValues", Fennorix.BPM.Mvc.Site.Properties.Resources.DefaultValueForNewInstanceShort + ":");

            LoadListPropertyValues(model, list);

            list.CustomActions = new Dictionary<string, Dictionary<string, Qframework.Web.Mvc.Models.ItemActionModel>>()
            {
                {"dataSources", new Dictionary<string, Qframework.Web.Mvc.Models.ItemActionModel>() {
                       {Fennorix.BPM.Mvc.Site.Properties.Resources.Edit, new  Qframework.Web.Mvc.Models.ItemActionModel() { IconClass = "fa-pencil-square-o", type=  Qframework.Web.Mvc.Models.ItemActionType.ShowEditDialog, Url = ModuleName + ".OnListAction", Name= Fennorix.BPM.Mvc.Site.Properties.Resources.Edit,  Description = Fennorix.BPM.Mvc.Site.Properties.Resources.Edit,  AppliesToOnlyOne = false, KeepAlways= true,Parameters = new Dictionary<string,string>(){{ "containerId", model.ContainerId.ToString()}}  }},
                    }
                }
            };
        }

        private static void LoadListPropertyValues(TemplateDataModel model, ListPropertyModel list)
        {
            // One dataSources item per model default value, in the model's order.
            list.Items = model.DefaultValues.Select(e => new ListItemModel("dataSources", e.Value, true)).ToList();

            // With no default values, a single empty dataSources item is added so that type still
            // has an entry. For example, zero defaults produce 2 items in total (empty
            // dataSources, defaultValues), while three defaults produce 4.
            if (list.Items.Count == 0)
            {
                list.Items.Add(new ListItemModel("dataSources", string.Empty, true));
            }

            // The defaultValues item is always appended last, even when DefaultValueForNewInstance
            // is null.
            list.Items.Add(new ListItemModel("defaultValues", model.DefaultValueForNewInstance, true));
        }

        private static void LoadListPropertyType(ListPropertyModel list, string name, string titleFormat)
        {
            // Type and Icon both take the type name; the attribute key is the localized Title
            // resource and its value is the label passed in.
            list.ItemTypes.Add(new ListItemTypeModel() { Type = name, Icon = name, aAttr = new Dictionary<string, string>() { { Fennorix.BPM.Mvc.Site.Properties.Resources.Title, titleFormat } } });
        }

        /// <summary>
        /// Called on a fully built panel: it disables both save buttons and then adjusts each
        /// property in place.
        /// </summary>
        public override void SetReadOnlyMode()
        {
            this.AllowSave = false;
            this.AllowSaveAndClean = false;
            foreach (var item in Properties)
            {
                // Any scope whose enum value is above readOnly is lowered to readOnly; scopes at
                // or below it are left unchanged.
                if (item.Scope > Qframework.Common.ItemScope.readOnly)
                {
                    item.Scope = Qframework.Common.ItemScope.readOnly;
                }
                // For the parameters table, this clears its actions, forces read-only scope and
                // turns the DataId column from a select2 editor into plain text.
                if (item.Name == "ParametersRefence")
                {
                    ((TablePropertyModel)item).CustomActions = null;
                    item.Scope = Qframework.Common.ItemScope.readOnly;

                    var list = ((TablePropertyModel)item).Columns;
                    // Relies on the DataId column added by LoadTableProperty.
                    var column = list.Find(e => e.Field == "DataId");

                    column.Editable = null;
                    column.Formatter = "textFormat";
                }
                // Replacing the actions with an empty dictionary removes the Edit action that
                // LoadListProperty attached to dataSources items.
                if (item.Name == "Type")
                {
                    ((ListPropertyModel)item).CustomActions = new Dictionary<string, Dictionary<string, Qframework.Web.Mvc.Models.ItemActionModel>>();
                }
            }
        }
    }
}
