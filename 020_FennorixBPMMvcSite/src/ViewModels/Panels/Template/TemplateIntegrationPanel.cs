/*
 * Builds the edit panel for a template integration item. The constructor declares header, General,
 * Parameters and Operations groups, then adds properties in a fixed sequence, with a running
 * counter setting their order. The model's operation list feeds two properties: a combo box for
 * choosing the production operation and an Operations table with add, edit and remove buttons.
 * SetReadOnlyMode finds the Parameters and Operations properties by name and changes them to
 * read-only behaviour, replacing the table's buttons with a single Open action. It relies on the
 * constructor having added both properties.
 */
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Properties;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels.Template
{
    public class TemplateIntegrationPanel : BPMPanel
    {
        public TemplateIntegrationPanel(TemplateIntegrationModel model, bool isReadOnly)
        {
            // Saving is allowed exactly when the panel is not read-only.
            AllowSave = !isReadOnly;

            // The header is tied to the "Name" property, which is filled from model.Name a few
            // lines below.
            HeaderPropertyName = "Name";
            AddHeaderGroupName();

            AddGeneralGroupName(Resources.General, true);
            AddGroup("Parameters", 1, Resources.Parameters, false, true, true, true);
            AddGroup("Operations", 2, Resources.Operations, false, true, true, true);

            // Each post-increment gives the next property the next position, so the order is
            // ItemType 0, Id 1, Description 2, Container 3, HasProductionVersion 4,
            // ExecuteInTransaction 5, ProductionOperationName 6, Parameters 7, Operations 8.
            // Moving a line changes that order. The header property takes no position.
            var i = 0;
            AddHeaderProperty(model.Name, ItemScope.View, false);
            AddProperty(PropertiesHelper.CreateHiddenProperty("ItemType", "General", i++, model.ItemType.ToString(), string.Empty));
            AddProperty(PropertiesHelper.CreateHiddenProperty("Id", "General", i++, model.Id.ToString(), string.Empty));
            AddDescriptionProperty(model.Description, i++);
            AddContainerProperty(model.ContainerId, i++);
            // Unlike ExecuteInTransaction below, this flag has no title and is scoped to Create
            // only, not Edit.
            AddProperty(PropertiesHelper.CreateBooleanProperty("HasProductionVersion", "", "General", i++, ItemScope.Create, model.HasProductionVersion));
            AddProperty(PropertiesHelper.CreateBooleanProperty("ExecuteInTransaction", Resources.ExecuteInTransaction, "General", i++, ItemScope.Create | ItemScope.Edit, model.ExecuteInTransaction));
            // This combo box and the Operations table at the end are both built from
            // model.OperationVersions. Both call Select on it, so the list must not be null.
            AddOperationNameProperty(model.ProductionOperationName, model.OperationVersions, i++);
            AddProperty(BPMPropertiesHelper.CreateParametersTableProperty("Parameters", "", "Parameters", i++, ItemScope.Create | ItemScope.Edit, model.Parameters));
            AddOperationProperty(model.OperationVersions, i++);
        }

        public override void SetReadOnlyMode()
        {
            // The base read-only changes run first, then the two table properties are adjusted.
            // First throws if no property named "Parameters" or "Operations" exists.
            base.SetReadOnlyMode();

            // The "as" cast yields null rather than throwing if the Parameters property is not a
            // TablePropertyModel. The next statement then replaces the Operations table's Add,
            // Edit and Remove buttons with only an Open (view) button for one selected row.
            BPMPropertiesHelper.SetReadonlyParametersTableProperty(Properties.First(x => x.Name == "Parameters") as TablePropertyModel);

            (Properties.First(x => x.Name == "Operations") as TablePropertyModel).CustomActions =
                new Dictionary<string, Dictionary<string, ItemActionModel>>
                {
                    {
                        "Buttons",
                        new Dictionary<string, ItemActionModel>
                        {
                            {
                                "Open",
                                new ItemActionModel
                                {
                                    IconClass = "button_image_View",
                                    type = ItemActionType.Client,
                                    Name = "Open",
                                    Description = Resources.View,
                                    AppliesToOnlyOne = true,
                                    KeepAlways = false
                                }
                            }
                        }
                    }
                };
        }

        public override string HeaderIconClass => "hIcon_Template";

        public override string ModuleName => "Template";

        private void AddOperationProperty(List<TemplateIntegrationOperationModel> operations, int i)
        {
            // The table is created with no columns, actions or data. These are set on the returned
            // object before it is added.
            var property = PropertiesHelper.CreateTableProperty("Operations", string.Empty, "Operations", i, ItemScope.Create | ItemScope.Edit, null, null, null, string.Empty);

            // Rows are both sorted and identified by their "Name" field.
            property.SortName = property.UniqueId = "Name";
            property.Columns = CreateColumns();
            property.CustomActions = CreateButtons();
            property.DataList = CreateData(operations);
            // Double-clicking a row raises the "View" event as the table's default action.
            property.EnableDoubleClickForDefaultAction = true;
            property.EventForCallingDefaultAction = "View";

            AddProperty(property);
        }

        private List<Dictionary<string, object>> CreateData(List<TemplateIntegrationOperationModel> operations)
        {
            // The lambda captures and increments this counter. ToList enumerates once, so rows get
            // ids 0, 1, 2… in list order. For example, operations [A, B] give {Name A, Id 0} and
            // {Name B, Id 1}.
            var id = 0;
            return operations.Select(x => new Dictionary<string, object>
            {
                {"Name", x.OperationName},
                {"Id", id++}
            }).ToList();
        }

        private Dictionary<string, Dictionary<string, ItemActionModel>> CreateButtons()
        {
            // "AddParent" holds Add, which stays available with no selection. "Buttons" holds
            // Edit, which needs exactly one selected row, and Remove, which can apply to several
            // rows.
            return new Dictionary<string, Dictionary<string, ItemActionModel>>
            {
                {
                    "AddParent",
                    new Dictionary<string, ItemActionModel>
                    {
                        {
                            "Add",
                            new ItemActionModel
                            {
                                IconClass = "button_image_Create",
                                type = ItemActionType.Client,
                                Name = "Add",
                                Description = Resources.Add,
                                AppliesToOnlyOne = false,
                                KeepAlways = true
                            }
                        }
                    }
                },
                {
                    "Buttons",
                    new Dictionary<string, ItemActionModel>
                    {
                        {
                            "Edit",
                            new ItemActionModel
                            {
                                IconClass = "button_image_Edit",
                                type = ItemActionType.Client,
                                Name = "Edit",
                                Description = Resources.Edit,
                                AppliesToOnlyOne = true,
                                KeepAlways = false
                            }
                        },
                        {
                            "Remove",
                            new ItemActionModel
                            {
                                IconClass = "button_image_Delete",
                                type = ItemActionType.Client,
                                Name = "Remove",
                                Description = Resources.Delete,
                                AppliesToOnlyOne = false,
                                KeepAlways = false
                            }
                        }
                    }
                }
            };
        }

        private List<ColumnModel> CreateColumns()
        {
            // Only the state column and Name are visible. KeyParameter and OperationData are
            // hidden columns that CreateData does not fill.
            return new List<ColumnModel>
            {
                TablePropertyModel.CreateStateColumn("State"),
                new ColumnModel { Field = "Name", Formatter = "", Title = Resources.Name },
                TablePropertyModel.CreateHiddenColumnModel("KeyParameter"),
                TablePropertyModel.CreateHiddenColumnModel("OperationData")
            };
        }

        private void AddOperationNameProperty(string productionOperationName, List<TemplateIntegrationOperationModel> operations, int i)
        {
            var operationList = CreateOperationsList(operations);

            // The combo box lists the operation names plus a leading empty choice, and preselects
            // productionOperationName.
            AddProperty(PropertiesHelper.CreateComboBoxProperty(
                            "ProductionOperationName",
                            $"{Resources.ProductionOperationName}:",
                            "General",
                            operationList,
                            i,
                            ItemScope.Create | ItemScope.Edit,
                            false,
                            productionOperationName,
                            string.Empty,
                            string.Empty));
        }

        private List<SelectListItem> CreateOperationsList(List<TemplateIntegrationOperationModel> operations)
        {
            // Names are used as both text and value, then sorted by text with the default string
            // comparer. For example, [Send, Load] becomes [Load, Send].
            var defaultOperationList = operations.Select(x => new SelectListItem
            {
                Text = x.OperationName,
                Value = x.OperationName
            }).OrderBy(x => x.Text).ToList();
            // This entry is inserted after sorting, so it always stays first. Its empty value
            // stands for no production operation: [Load, Send] becomes [<None>, Load, Send].
            defaultOperationList.Insert(0, new SelectListItem { Text = $"<{Resources.None}>", Value = string.Empty });

            return defaultOperationList;
        }
    }
}
