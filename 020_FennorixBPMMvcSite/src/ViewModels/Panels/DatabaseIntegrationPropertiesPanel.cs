/*
 * Database version of the integration properties panel: the constructor passes the connection
 * properties, the model's ParameterId and the component id to the base class, and the overrides
 * supply the module name, icon, Database type, connection group caption and panel title.
 */
using Qframework.Web.Mvc.Models;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using System;
using Fennorix.BPM.Mvc.Site.Properties;
using Qframework.Common;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class DatabaseIntegrationPropertiesPanel : IntegrationPropertiesPanel
    {
        /// <summary>
        /// Only ParameterId is read from the model, so a null model throws NullReferenceException
        /// before the base constructor runs.
        /// </summary>
        public DatabaseIntegrationPropertiesPanel(DBDataSourceConfigModel model, DatabaseConnectionPropertiesModel connectionProperties, Guid componentId)
            : base(connectionProperties, model.ParameterId, componentId)
        {
        }

        public override string ModuleName => "Database Integration";
        public override string HeaderIconClass => "fa fa-puzzle-piece";

        protected override DataSourceType DataSourceType => DataSourceType.Database;
        protected override string ConnectionPropertiesGroupDescription => Resources.DataBaseConnection;
        public override string PanelTitle => Resources.DatabaseDataSourceProperties;
    }
}
