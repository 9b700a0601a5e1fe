/*
 * Abstract base for connection-property panels: the constructor sets the panel layout, allows
 * saving only when not read-only, and adds a header group whose title shows in view scope.
 * Subclasses override the data source type.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Qframework.Common;
using Qframework.Web.Mvc.Models;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public abstract class DataSourceConnectionPropertiesPanel : BPMPanel
    {
        private readonly DataSourceType _dataSourceType;

        protected DataSourceConnectionPropertiesPanel(string title, bool isReadOnly, PanelType panelType)
        {
            PanelType = panelType;
            AllowSave = !isReadOnly;
            AddHeaderGroupName();
            AddHeaderProperty(title, ItemScope.View);
        }

        /// <summary>
        /// The converter writes the enum to JSON as its member name, such as "Database", instead of
        /// its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public virtual DataSourceType DataSourceType => _dataSourceType;
    }
}
