/*
 * Database version of the query-parameter data source panel. It passes the config model,
 * connection properties, validations and layout (an accordion unless another is given) to the base
 * class unchanged. It then supplies only the module name, header icon, Database type and
 * connection group caption.
 */
using Qframework.Web.Mvc.Models;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Site.Properties;
using Qframework.Common;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class DatabaseDataSourcePropertiesPanel : DataSourceWithQueryParametersPanel
    {
        public DatabaseDataSourcePropertiesPanel(DBDataSourceConfigModel model, ConnectionPropertiesBaseModel connectionProperties, Fennorix.DataSource.Design.DataSourceValidations dataSourceValidations, PanelType panelType = PanelType.Accordion)
            : base(model, connectionProperties, dataSourceValidations, panelType)
        {
        }

        public override string ModuleName => "Database Data Source";
        public override string HeaderIconClass => "fa fa-puzzle-piece";

        protected override DataSourceType DataSourceType => DataSourceType.Database;
        protected override string ConnectionPropertiesGroupDescription => Resources.DataBaseConnection;
    }
}
