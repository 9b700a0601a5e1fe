/*
 * Builds the property panel for a REST web service data source on top of the shared web service
 * data source panel. The constructor adds fields in tab order: action name, an HTTP method combo,
 * the inherited parameters table, a headers table, and a hidden input object field. It reshapes
 * members the base constructor has already built, such as ParametersProperty,
 * ColumnMappingProperty and Groups. Private helpers build the HTTP method options and the headers
 * table's columns, add and delete actions, and rows from the config's header list. SetReadOnlyMode
 * then removes the parameter table's actions.
 */
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class RestWebServiceDataSourcePropertiesPanel : WebServiceDataSourcePropertiesBasePanel
    {
        public RestWebServiceDataSourcePropertiesPanel(RestWSDataSourceConfigModel wsDataSourceConfigModel, WebServiceConnectionPropertiesModel connectionProperties, Fennorix.DataSource.Design.DataSourceValidations dataSourceValidations) : base(wsDataSourceConfigModel, connectionProperties, dataSourceValidations)
        {
            DataSourceValidations = dataSourceValidations;
            // Post-increment hands out slots in order: action name 0, HTTP method 1, parameters
            // table 2, headers table 3, hidden inputObject 4.
            int tabOrder = 0;

            AddHeaderProperty(Resources.RestWebServiceDataSourceProperties, ItemScope.AvoResource, false);
            AddProperty(PropertiesHelper.CreateProperty(Resources.ActionName, Resources.ActionName + ':', ResourceName.General, tabOrder++, ItemScope.TemplateShape, wsDataSourceConfigModel.Method, string.Empty, string.Empty, string.Empty));
            AddProperty(PropertiesHelper.CreateComboBoxProperty(Resources.HttpMethod, Resources.HttpMethod + ':', ResourceName.General, ConvertHttpMethodToList(), tabOrder++, ItemScope.TemplateShape, false, wsDataSourceConfigModel.HttpMethod));
            // Places the inherited parameters table right after the HTTP method combo and before
            // the headers table.
            ParametersProperty.TabOrder = tabOrder++;
            // Relabels the second column of the inherited column mapping table; index 1 requires
            // the base panel to have built at least two columns.
            ColumnMappingProperty.Columns[1].Title = Resources.Path;
            ParametersProperty.CustomActions = CreateTableHeaderCustomActions();
            // Swaps the first parameters column for a state column and makes the second editable;
            // both indexes rely on columns the base constructor created.
            ParametersProperty.Columns[0] = TablePropertyModel.CreateStateColumn("[[state]]");
            ParametersProperty.Columns[1].Editable = new EditableColumnModelExtension();

            // Rebuilds the groups through this class's CreateGroups, which adds the Headers
            // sub-group; the headers table created next is given that same ResourceName.Headers
            // key.
            Groups = CreateGroups();

            TablePropertyModel headersProperty = BPMPropertiesHelper.CreateTableProperty("headers_tab", string.Empty, ResourceName.Headers, tabOrder++, ItemScope.AvoResource);
            headersProperty.Columns = CreateTableHeaderColumnsForHeaders();
            // Rows in the headers table are identified by their Name field, which matches the
            // field of the Name column and the key used for each row.
            headersProperty.UniqueId = "Name";
            headersProperty.CustomActions = CreateTableHeaderCustomActionsForHeaders();
            headersProperty.DataList = CreateTableHeaderDataListForHeaders(wsDataSourceConfigModel.Headers);

            // Added straight to Properties with the tab order already set when it was created.
            Properties.Add(headersProperty);
            
            // Hidden field that carries the config's InputObject through the form without showing
            // it.
            AddProperty(PropertiesHelper.CreateHiddenProperty("inputObject", "inputObject:", tabOrder++, wsDataSourceConfigModel.InputObject, string.Empty));
        }

        public override string ModuleName
        {
            get
            {
                return "RestWebServiceDataSourceProperties";
            }
        }

        protected override DataSourceType DataSourceType
        {
            get { return DataSourceType.RestWebServiceDataSource; }
        }

        protected override string ConnectionPropertiesGroupDescription
        {
            get
            {
                return Resources.RestWebServiceConnection;
            }
        }

        public override string PartialView
        {
            get { return "~/Views/Panel/RestWebServiceDataSourcePropertiesPanel.cshtml"; }
        }

        /// <summary>
        /// After the base switches to read-only, an empty action dictionary removes the add and
        /// delete actions from the parameters table, and the CSS class is changed to match.
        /// </summary>
        public override void SetReadOnlyMode()
        {
            base.SetReadOnlyMode();
            ParametersProperty.CustomActions = new Dictionary<string, Dictionary<string, ItemActionModel>>();
            ParametersProperty.ContainerCssClasses = "no-link-table";
        }

        /// <summary>
        /// Lists every HttpMethod member by its name, both as text and value, skipping the one
        /// named "Unknown"; for example a member Get becomes Text "Get", Value "Get".
        /// Enum.GetValues gives them in order of their underlying values.
        /// </summary>
        private List<SelectListItem> ConvertHttpMethodToList()
        {
            var httpMethodList = new List<SelectListItem>();
            foreach (HttpMethod httpMethod in Enum.GetValues(typeof(HttpMethod)))
            {
                if (httpMethod.ToString() != "Unknown")
                    httpMethodList.Add(new SelectListItem() { Text = httpMethod.ToString(), Value = httpMethod.ToString() });
            }

            return httpMethodList;
        }

        /// <summary>
        /// Headers table columns: a state column, then Name and Value, both editable and not
        /// sortable; Value is edited as text with source "StaticValue".
        /// </summary>
        private List<ColumnModel> CreateTableHeaderColumnsForHeaders()
        {
            return new List<ColumnModel>()
            {
                TablePropertyModel.CreateStateColumn("[[state]]"),
                new ColumnModel
                {
                    Title = Resources.Name,
                    Field = "Name",
                    Align = "center",
                    Sortable = false,
                    Editable = new Qframework.Web.Mvc.Models.CustomProperties.EditableColumnModelExtension()
                },
                new ColumnModel
                {
                    Title = Resources.Value,
                    Field = "Value",
                    Sortable = false,
                    Editable = new Qframework.Web.Mvc.Models.CustomProperties.EditableColumnModelExtension()
                    {
                        Type = "text",
                        Source = "StaticValue"
                    }
                },
            };
        }

        /// <summary>
        /// Starts from the base groups and adds a collapsed, read-only Headers sub-group under
        /// General. The indexer throws KeyNotFoundException if the base has no General group, and
        /// SubGroups.Add throws if a Headers entry is already present.
        /// </summary>
        protected Dictionary<string, FormGroupModel> CreateGroups()
        {
            var dict = base.CreateGroups();
            dict[ResourceName.General].SubGroups.Add(ResourceName.Headers,
                new FormGroupModel(1, ResourceName.Headers,
                    Resources.HttpHeaders)
                {
                    AllowsGroupModification = true,
                    AllowParameters = true,
                    ShowExpanded = false,
                    IsReadOnly = true
                });
            return dict;
        }

        /// <summary>
        /// Parameters table actions: an "addAction" group whose "new" entry stays visible at all
        /// times, and a "customAction" group whose delete entry can apply to several selected rows.
        /// </summary>
        private Dictionary<string, Dictionary<string, ItemActionModel>> CreateTableHeaderCustomActions()
        {
            return new Dictionary<string, Dictionary<string, ItemActionModel>>
            {
                {
                    "addAction",
                    new Dictionary<string, ItemActionModel>
                    {
                        {
                            "new",
                            new ItemActionModel
                            {
                                IconClass = "fa-plus",
                                type = ItemActionType.Child,
                                Name = "New",
                                Description = Resources.Add,
                                AppliesToOnlyOne = false,
                                KeepAlways = true
                            }
                        }
                    }
                },
                {
                    "customAction",
                    new Dictionary<string, ItemActionModel>
                    {
                        {
                            "DeleteStatusProperty",
                            new ItemActionModel
                            {
                                IconClass = "fa fa-times",
                                type = ItemActionType.Child,
                                Name = "Delete",
                                Description = Resources.Delete,
                                AppliesToOnlyOne = false,
                                KeepAlways = false
                            }
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Headers table actions: "addHeader" under "addAction", always shown, and the shared
        /// delete action from TablePropertyModel under "customAction".
        /// </summary>
        private Dictionary<string, Dictionary<string, ItemActionModel>> CreateTableHeaderCustomActionsForHeaders()
        {
            return new Dictionary<string, Dictionary<string, ItemActionModel>>
            {
                {
                    "addAction",
                    new Dictionary<string, ItemActionModel>
                    {
                        {
                            "addHeader",
                            new ItemActionModel
                            {
                                IconClass = "fa-plus",
                                type = ItemActionType.Child,
                                Name = "New",
                                Description = Resources.Add,
                                AppliesToOnlyOne = false,
                                KeepAlways = true
                            }
                        }
                    }
                },
                { "customAction", TablePropertyModel.DeleteAction(Resources.Delete) }
            };
        }

        /// <summary>
        /// Turns each header into a row keyed by the column fields; a header with Key "Accept" and
        /// Value "text/plain" becomes { Name: "Accept", Value: "text/plain" }. A null or empty list
        /// yields an empty row list, not null.
        /// </summary>
        private List<Dictionary<string, object>> CreateTableHeaderDataListForHeaders(List<HeaderModel> headers)
        {
            var dataList = new List<Dictionary<string, object>>();
            if (headers != null && headers.Count > 0)
            {
                foreach (HeaderModel header in headers)
                {
                    dataList.Add(new Dictionary<string, object> { { "Name", header.Key }, { "Value", header.Value } });
                }
            }
            return dataList;
        }

    }
}
