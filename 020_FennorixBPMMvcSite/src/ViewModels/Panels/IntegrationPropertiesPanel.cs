/*
 * Abstract base for integration panels that adds a header titled by PanelTitle and a hidden
 * component class id to the connection-properties panel built by the base constructor.
 */
using System;
using System.Web;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using System.Web.Mvc;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Site.Properties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public abstract class IntegrationPropertiesPanel : DataSourceWithConnectionPropertiesPanel
    {
        private string _panelTitle;

        protected IntegrationPropertiesPanel(ConnectionPropertiesBaseModel connectionProperties, Guid parameterId, Guid componentId)
            : base(connectionProperties, parameterId)
        {
            // PanelTitle is read while the base part of the object is being constructed, before
            // any subclass constructor body runs. At this point the backing field is still null
            // unless an override computes the title without it.
            AddHeaderProperty(PanelTitle, ItemScope.View);
            // Stores the component id as a string in a hidden property under the integration group
            // name, at index 0.
            Properties.Add(PropertiesHelper.CreateHiddenProperty("ComponentClassId", Resources.IntegrationGroupName, 0, componentId.ToString()));
        }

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
