using System.Web;
using System.Web.Mvc;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Site.Properties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// Base for integration panels that adds a settable title to a data source panel with a
    /// connection.
    /// </summary>
    public abstract class IntegrationPropertiesPanel : DataSourceWithConnectionPropertiesPanel
    {
        private string _panelTitle;
        public virtual string PanelTitle
        {
            get
            {
                return _panelTitle;
            }
            set
            {
                _panelTitle = value;
            }
        }
    }
}
