/*
 * Builds the properties panel for a REST web service data source, layered on the shared
 * integration panel that the base constructor sets up from the connection properties, parameter id
 * and component id. The constructor switches the panel to a save-capable type. It then adds the
 * method name, an HTTP method combo, hidden input and output object fields and an editable headers
 * table. Private helpers supply the combo options, the table columns, the row actions and the
 * initial rows. The rows are converted from the configuration's headers, keyed by the same field
 * names the columns use.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Fennorix.BPM.Mvc.Interfaces;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Web.Mvc;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Qframework.Web.Mvc.Models;
using Fennorix.BPM.Extensions;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels.Template.Integration
{
    /// <summary>
    /// Represents Rest WebService properties panel for the component.
    /// </summary>
    public class RestWebServiceIntegrationPropertiesPanel : IntegrationPropertiesPanel
    {
        protected const string UseNetworkCredentialsGroupName = "UseNetworkCredentials";
        protected const string ParametersGroupName = "Parameters";
        protected const string ReturnObjectGroupName = "ReturnObject";

        /// <summary>
        /// Initializes a new instance of the <see cref="RestWebServiceIntegrationPropertiesPanel"/> class.
        /// </summary>
        /// <param name="rwsDataSourceConfigModel">The rws data source configuration model.</param>
        /// <param name="connectionProperties">The connection properties.</param>
        /// <param name="componentId">The component identifier.</param>
        public RestWebServiceIntegrationPropertiesPanel(
            RestWSDataSourceConfigModel rwsDataSourceConfigModel, WebServiceConnectionPropertiesModel connectionProperties,
            Guid componentId) : base(connectionProperties, rwsDataSourceConfigModel.ParameterId, componentId)
        {
            // Positions follow the order of the additions: Method 1, HttpMethod 2, InputObject 3,
            // OutputObject 4, Headers 5.
            int index = 1;
            // The panel is set to the properties-with-save type and saving is enabled, so this
            // panel can save its values.
            this.PanelType = PanelType.PropertiesWithSave;
            this.AllowSave = true;
            this.AddProperty(PropertiesHelper.CreateProperty("Method", Resources.WebMethod + Constants.COLUMN_SEPARATOR, Constants.GENERAL_GROUP_NAMES, index++, ItemScope.Required, rwsDataSourceConfigModel.Method, string.Empty, string.Empty, string.Empty));
            // The options come from the HttpMethod enum names. The model's HttpMethod string is
            // used as the selected value, so it selects an option only when it equals one of those
            // names.
            this.AddProperty(PropertiesHelper.CreateComboBoxProperty("HttpMethod", Resources.HttpMethod + Constants.COLUMN_SEPARATOR, Constants.GENERAL_GROUP_NAMES, this.GetHttpMethods(), index++, ItemScope.Required, false, rwsDataSourceConfigModel.HttpMethod, string.Empty, string.Empty));
            // The input and output objects are kept as hidden fields, so their values stay in the
            // panel without being shown.
            this.AddProperty(PropertiesHelper.CreateHiddenProperty("InputObject", Constants.GENERAL_GROUP_NAMES, index++, rwsDataSourceConfigModel.InputObject, string.Empty));
            this.AddProperty(PropertiesHelper.CreateHiddenProperty("OutputObject", Constants.GENERAL_GROUP_NAMES, index++, rwsDataSourceConfigModel.OutputObject, string.Empty));

            // The headers table is built here, then given its columns, its row key and its
            // actions, and filled with rows before it is added to the properties.
            TablePropertyModel headersProperty = BPMPropertiesHelper.CreateTableProperty("Headers", Resources.HttpHeaders, Constants.GENERAL_GROUP_NAMES, index++, ItemScope.Mandatory);
            headersProperty.Columns = this.GetHeaderColumns();
            // Rows are identified by their Name field, which is the same key GetHeaderRows uses
            // for each header's Key.
            headersProperty.UniqueId = "Name";
            headersProperty.CustomActions = this.GetHeaderItemActions();
            headersProperty.DataList = this.GetHeaderRows(rwsDataSourceConfigModel.Headers);
            this.Properties.Add(headersProperty);
        }

        /// <summary>
        /// Gets the CSS class of the header icon.
        /// </summary>
        /// <value>
        /// The CSS class of the header icon.
        /// </value>
        public override string HeaderIconClass { get { return "fa-cog"; } }

        /// <summary>
        /// Gets the type of the data source.
        /// </summary>
        /// <value>
        /// The type of the data source.
        /// </value>
        protected override DataSourceType DataSourceType
        {
            get
            {
                return DataSourceType.RestWebService;
            }
        }

        /// <summary>
        /// Gets the name of the module.
        /// </summary>
        /// <value>
        /// The name of the module.
        /// </value>
        public override string ModuleName { get { return "RestWebServiceIntegrationPropertiesPanel"; } }

        /// <summary>
        /// Gets the full path of the partial view.
        /// </summary>
        /// <value>
        /// The full the partial view.
        /// </value>
        public override string PartialView { get { return "Panels/IntegrationRestWebServiceProperties"; } }

        /// <summary>
        /// Gets the connection properties group description.
        /// </summary>
        /// <value>
        /// The connection properties group description.
        /// </value>
        protected override string ConnectionPropertiesGroupDescription { get { return Resources.RestWebServiceConnection; } }

        /// <summary>
        /// Gets the panel title.
        /// </summary>
        /// <value>
        /// The panel title.
        /// </value>
        public override string PanelTitle { get { return Resources.RestWebServiceOperation; } }

        /// <summary>
        /// Creates one option per member of the HttpMethod enum, in the order Enum.GetValues
        /// returns them, which is by underlying value. Each option uses the member name as both its
        /// text and its value.
        /// </summary>
        private List<SelectListItem> GetHttpMethods()
        {
            var methods = new List<SelectListItem>();

            foreach (HttpMethod httpMethod in Enum.GetValues(typeof(HttpMethod)))
            {
                methods.Add(new SelectListItem { Text = httpMethod.ToString(), Value = httpMethod.ToString() });
            }

            return methods;
        }

        /// <summary>
        /// Defines three columns: the table's state column first, then a right-aligned editable
        /// Name column, then a Value column edited as text with Source set to Name. Neither of the
        /// two data columns can be sorted.
        /// </summary>
        private List<ColumnModel> GetHeaderColumns()
        {
            return new List<ColumnModel>
            {
                TablePropertyModel.CreateStateColumn(),
                new ColumnModel
                {
                    Title = Resources.Name,
                    Field = "Name",
                    Align = "right",
                    Sortable = false,
                    Editable = new EditableColumnModelExtension()
                },
                new ColumnModel
                {
                    Title = Resources.Value,
                    Field = "Value",
                    Sortable = false,
                    Editable = new EditableColumnModelExtension
                    {
                        Type = "text",
                        Source = "Name"
                    }
                }
            };
        }

        /// <summary>
        /// Returns two action groups. The custom-actions group has an add-row action that is always
        /// kept and is not restricted to a single selected row. The default-actions group holds the
        /// delete action supplied by TablePropertyModel.
        /// </summary>
        private Dictionary<string, Dictionary<string, ItemActionModel>> GetHeaderItemActions()
        {
            var customRowActions = new Dictionary<string, Dictionary<string, ItemActionModel>>();

            customRowActions.Add(
                "custom-actions",
                new Dictionary<string, ItemActionModel>
                {
                    {
                        "add-row",
                        new ItemActionModel
                        {
                            IconClass= "fa fa-plus-circle",
                            type= ItemActionType.AddRow,
                            Name= "Add Header",
                            Description= Resources.Add,
                            AppliesToOnlyOne= false,
                            KeepAlways= true,
                        }
                    }
                });

            customRowActions.Add("default-actions", TablePropertyModel.DeleteAction(Resources.Delete));

            return customRowActions;
        }

        /// <summary>
        /// Turns each header into a row with Name set from its Key and Value set from its Value.
        /// These keys must match the column Field names. A null or empty list produces an empty row
        /// list, so the table starts blank.
        /// </summary>
        private List<Dictionary<string, object>> GetHeaderRows(List<HeaderModel> headers)
        {
            var headerRows = new List<Dictionary<string, object>>();

            if (headers != null && headers.Count > 0)
            {
                foreach (HeaderModel header in headers)
                {
                    headerRows.Add(
                        new Dictionary<string, object>
                        {
                            { "Name", header.Key },
                            { "Value", header.Value }
                        });
                }
            }

            return headerRows;
        }

    }
}
