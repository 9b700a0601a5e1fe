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
    /// A web service data source: the method's parameters and the mapping of the result's
    /// properties to the source's columns.
    /// </summary>
    public abstract class WebServiceDataSourcePropertiesBasePanel : DataSourceWithConnectionPropertiesPanel
    {
        protected WebServiceDataSourcePropertiesBasePanel(WSBaseDataSourceConfigModel model, WebServiceConnectionPropertiesModel connectionProperties, DataSourceValidations dataSourceValidations)
            : base(connectionProperties, model.ParameterId, dataSourceValidations)
        {
            DataSourceValidations = dataSourceValidations;
            // This copies the base constructor's groups. A null Groups would make the Dictionary
            // constructor throw.
            Groups = CreateGroups();
            // Position 10 puts the table after the Method property that derived panels add at 0.
            // Rows are keyed by Name.
            ParametersProperty = PropertiesHelper.CreateTableProperty("Parameters", Resources.Parameters, ResourceName.General, 10, ItemScope.Design,
                new List<ColumnModel> { new ColumnModel { Field = "Name", Title = Resources.Name }, new ColumnModel { Field = "Value", Title = Resources.Value } },
                new List<Dictionary<string, object>>(), uniqueId: "Name");
            // Position 11 follows the parameters table. Rows are keyed by ColumnName, so each
            // column is mapped once.
            ColumnMappingProperty = PropertiesHelper.CreateTableProperty("ColumnMappings", Resources.ColumnMapping, ResourceName.General, 11, ItemScope.Design,
                new List<ColumnModel> { new ColumnModel { Field = "ColumnName", Title = Resources.Column }, new ColumnModel { Field = "Property", Title = Resources.Property } },
                new List<Dictionary<string, object>>(), uniqueId: "ColumnName");
            Properties.Add(ParametersProperty);
            Properties.Add(ColumnMappingProperty);
        }

        public DataSourceValidations DataSourceValidations { get; set; }

        public TablePropertyModel ParametersProperty { get; }

        public TablePropertyModel ColumnMappingProperty { get; }

        public override string HeaderIconClass => "fa fa-globe";

        /// <summary>
        /// The panel's groups with the general group the method's properties stand in.
        /// </summary>
        protected Dictionary<string, FormGroupModel> CreateGroups()
        {
            // The groups are copied, not edited in place. An existing General group is kept with
            // its own settings instead of being replaced.
            var groups = new Dictionary<string, FormGroupModel>(Groups);
            if (!groups.ContainsKey(ResourceName.General))
            {
                // The General group is added with order 1 only when the base didn't add one.
                groups.Add(ResourceName.General, new FormGroupModel(1, ResourceName.General, Resources.General, true, true, true, true));
            }
            return groups;
        }
    }
}
