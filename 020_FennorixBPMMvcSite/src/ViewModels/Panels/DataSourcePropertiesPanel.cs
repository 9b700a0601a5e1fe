/*
 * Abstract base for data source panels; its constructor adds a hidden property that records the
 * panel's data source type for the page.
 */
using Fennorix.BPM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public abstract class DataSourcePropertiesPanel : BPMPanel
    {
        private DataSourceType _dataSourceType;

        public DataSourcePropertiesPanel()
        {
            // The virtual getter runs the most-derived override even before derived constructors
            // have run, so a subclass that returns a constant stores that constant's name here.
            Properties.Add(PropertiesHelper.CreateProperty(DataSource.TypePropertyName, string.Empty,
                "Integration", 0, ItemScope.NotForPropertiesEditor, DataSourceType.ToString(), string.Empty));
        }

        protected virtual DataSourceType DataSourceType
        {
            get => _dataSourceType;
            set => _dataSourceType = value;
        }
    }
}
