using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.DataSource.Design;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// A data source with a connection whose query takes input parameters (database and SharePoint
    /// list sources): the query and its parameters' table.
    /// </summary>
    public abstract class DataSourceWithQueryParametersPanel : DataSourceWithConnectionPropertiesPanel
    {
        /// <summary>
        /// Name of the group that holds both the query text and its parameters' table.
        /// </summary>
        protected const string QueryGroupName = "Query";

        protected DataSourceWithQueryParametersPanel(DataSourceConfigBaseModel model, ConnectionPropertiesBaseModel connectionProperties, DataSourceValidations dataSourceValidations, PanelType panelType = PanelType.Accordion)
            : base(connectionProperties, model.ParameterId, dataSourceValidations, panelType)
        {
            // The group is added before its properties, which name it by QueryGroupName.
            AddGroup(QueryGroupName, 10, Resources.Query, true, true, true, true);
            Properties.Add(PropertiesHelper.CreateTextAreaProperty("Query", Resources.Query + ":", QueryGroupName, 0, ItemScope.Design, string.Empty));
            // A null dataSourceValidations still gets the parameters table. The table is left out
            // only when validations say parameters aren't supported.
            if (dataSourceValidations == null || dataSourceValidations.AreParametersSupported)
            {
                // Rows are keyed by their Name column. The state column comes before it, and Name
                // is editable in place.
                TablePropertyModel parameters = PropertiesHelper.CreateTableProperty("InputParameters", Resources.InputParameters, QueryGroupName, 1, ItemScope.Design,
                    new List<ColumnModel> { TablePropertyModel.CreateStateColumn(), new ColumnModel { Field = "Name", Title = Resources.Name, Editable = new EditableColumnModelExtension() } },
                    new List<Dictionary<string, object>>(), uniqueId: "Name");
                Properties.Add(parameters);
            }
        }
    }
}
