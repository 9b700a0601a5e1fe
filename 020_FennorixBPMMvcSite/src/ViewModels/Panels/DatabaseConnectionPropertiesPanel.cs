/*
 * Builds the editor panel for a database connection. The constructor turns the stored provider,
 * server, database and extra connection-string settings into property models across the
 * Connection, AdditionalParameters and Connection Properties groups. The extra settings become an
 * editable Name/Value table with Add and Delete actions. SetReadOnlyMode later swaps that table's
 * columns and actions for read-only ones. The base class receives the connection-string property
 * name along with the connection model.
 */
using System.Linq;
using System.Collections.Generic;
using System.Web.Mvc;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Actions;
using Fennorix.BPM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Fennorix.Common;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class DatabaseConnectionPropertiesPanel : ConnectionPropertiesWithCredentialsPanel
    {
        public DatabaseConnectionPropertiesPanel(bool isReadOnly, PanelType panelType, Dictionary<string, string> providers,
            DatabaseConnectionPropertiesModel connectionProperties)
            : base(Resources.DatabaseConnectionConfiguration, connectionProperties,
                DBDataSourceActions.ConnectionStringPropertyName, isReadOnly, panelType)
        {
            // The extra settings are read from the decrypted connection string for the chosen
            // provider; a null result is allowed and leaves the table with no rows.
            var advanceProperties =
                DBDataSourceActions.Instance.GetAdvancedConnectionStringProperties(connectionProperties.Provider,
                    connectionProperties.DecryptedConnectionString);

            ModuleName = "Database";
            HeaderIconClass = "fa fa-database";

            // Running display order, shared with AddAdvanceProperties by ref: ConnectionString
            // gets 0, Provider 1, ServerName 2 and the table 3, and index ends at 4.
            var index = 0;
            const string parametersGroup = "AdditionalParameters";
            const string connectionGroup = "Connection";

            AddGroup(parametersGroup, 2, Resources.AdditionalParameters);

            // The stored connection string, not its decrypted form, goes in a property hidden from
            // the properties editor; null becomes an empty string.
            Properties.Add(PropertiesHelper.CreateProperty(DBDataSourceActions.ConnectionStringPropertyName, string.Empty,
                connectionGroup, index++, ItemScope.NotForPropertiesEditor,
                connectionProperties.ConnectionString ?? string.Empty, string.Empty));
            // Each provider key becomes the visible text and its value the submitted value; a null
            // dictionary gives an empty combo instead of an exception.
            var availableProviders = providers?.Select(e => new SelectListItem {Value = e.Value, Text = e.Key}).ToList() ??
                                     new List<SelectListItem>();
            Properties.Add(PropertiesHelper.CreateComboBoxProperty("Provider", Resources.ProviderInvariantName + ":",
                connectionGroup, availableProviders, index++, ItemScope.NotForCustomFormEditor, false,
                connectionProperties.Provider));
            Properties.Add(PropertiesHelper.CreateProperty("ServerName", Resources.ServerName + ":", connectionGroup,
                index++, ItemScope.NotForCustomFormEditor, connectionProperties.ServerName));

            AddAdvanceProperties(advanceProperties, parametersGroup, ref index);

            // The combo is seeded with only the saved database, so the current choice shows
            // without listing the server's databases; a null Database gives one entry with null
            // text and value.
            var dataBaseList = new List<SelectListItem>
            {
                new SelectListItem
                {
                    Value = connectionProperties.Database,
                    Text = connectionProperties.Database,
                }
            };

            // This property takes a fixed order of 20 and its own group rather than the running
            // index.
            Properties.Add(PropertiesHelper.CreateComboBoxProperty("Database", Resources.DataBase + ":",
                "Connection Properties", dataBaseList, 20, ItemScope.NotForCustomFormEditor, false,
                connectionProperties.Database));
        }

        /// <summary>
        /// Always reports Database, whatever the base class holds.
        /// </summary>
        public override DataSourceType DataSourceType => DataSourceType.Database;
        protected override TemplateParameterType ParameterType => TemplateParameterType.Database;

        /// <summary>
        /// Adds one table property for the extra connection settings and advances the caller's
        /// index by one.
        /// </summary>
        private void AddAdvanceProperties(Dictionary<string, string> advanceProperties, string groupName, ref int index)
        {
            TablePropertyModel parameters = BPMPropertiesHelper.CreateTableProperty("AdditionalParameters", string.Empty, groupName, index++,
                ItemScope.OnlyForPropertiesEditor);
            // The checkbox column selects rows, which the actions under "Checked" work on.
            parameters.Columns.Add(new ColumnModel
            {
                Field = "state",
                Title = string.Empty,
                Checkbox = true,
                Width = "7px",
                Align = "center",
                Sortable = false
            });
            parameters.Columns.Add(new ColumnModel
            {
                Field = "Name",
                Title = Qframework.Web.Mvc.Properties.Resources.Name,
                Editable = new EditableColumnModelExtension()
            });
            parameters.Columns.Add(new ColumnModel
            {
                Field = "Value",
                Title = Resources.Value,
                Editable = new EditableColumnModelExtension()
            });
            parameters.EnableDoubleClickForDefaultAction = false;
            // Rows are keyed by Name, and the table is told to check that key when an edited row
            // is saved.
            parameters.CheckUniqueIdOnEditableSave = true;
            parameters.TabGoesToNextEditable = true;
            parameters.UniqueId = "Name";
            parameters.ShowCheckBoxInHeader = true;
            // Actions are grouped by key: Add, under "None", has KeepAlways set, while Delete sits
            // under "Checked" and does not.
            parameters.CustomActions = new Dictionary<string, Dictionary<string, ItemActionModel>>
            {
                {
                    "None", new Dictionary<string, ItemActionModel>
                    {
                        {
                            DBDataSourceActions.AddDropdownListParameterActionId,
                            new ItemActionModel
                            {
                                AppliesToOnlyOne = false,
                                Description = Resources.Add,
                                IconClass = "fa fa-plus",
                                KeepAlways = true,
                                Name = DBDataSourceActions.AddDropdownListParameterActionId,
                                type = ItemActionType.Action
                            }
                        }
                    }
                },
                {
                    "Checked", new Dictionary<string, ItemActionModel>
                    {
                        {
                            DBDataSourceActions.DeleteParameterActionId,
                            new ItemActionModel
                            {
                                AppliesToOnlyOne = false,
                                Description = Resources.Delete,
                                IconClass = "fa fa-remove",
                                KeepAlways = false,
                                Name = DBDataSourceActions.DeleteParameterActionId,
                                type = ItemActionType.Action
                            }
                        }
                    }
                }
            };

            // Each setting becomes a row whose keys match the column fields; for example, a
            // "Connect Timeout" entry of "30" gives the row {Name: "Connect Timeout", Value:
            // "30"}.
            if (advanceProperties != null)
            {
                parameters.DataList = advanceProperties
                    .Select(e => new Dictionary<string, object> { { "Name", e.Key }, { "Value", e.Value } })
                    .ToList();
            }

            Properties.Add(parameters);
        }

        /// <summary>
        /// The base read-only handling runs first; then the parameters table loses its Add and
        /// Delete actions, its checkbox column and its cell editors, and both remaining columns use
        /// a read-only formatter.
        /// </summary>
        public override void SetReadOnlyMode()
        {
            base.SetReadOnlyMode();
            foreach (var item in Properties)
            {
                if (item.Name == "AdditionalParameters")
                {
                    // The cast holds because AddAdvanceProperties is what adds the item with this
                    // name, and it adds a table model.
                    var tableModel = (TablePropertyModel) item;
                    tableModel.CustomActions = new Dictionary<string, Dictionary<string, ItemActionModel>>();
                    tableModel.Columns.Clear();
                    tableModel.Columns.Add(new ColumnModel
                    {
                        Field = "Name",
                        Title = Qframework.Web.Mvc.Properties.Resources.Name,
                        Formatter = "readOnlyFormatter"
                    });
                    tableModel.Columns.Add(new ColumnModel
                    {
                        Field = "Value",
                        Title = Resources.Value,
                        Formatter = "readOnlyFormatter"
                    });
                }
            }
        }
    }
}
