/*
 * Renders a timed actions property by casting the PropertyModel to TimedActionsModel and passing
 * its TimedActionsTableModel to QPropertyControl. The resulting markup is returned as an
 * MvcHtmlString. Name, instance, dependencies, list items and HTML attributes are not read.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Fennorix.BPM.Mvc.Api.Mobile.ExtensionMethods;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Properties;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Helpers
{
    public static class QTimedActionsExtensions
    {
        public static MvcHtmlString QTimedActions(this HtmlHelper helper, PropertyModel simpleData, string name, int instance, List<KeyValuePair<string, string>> dependencies = null, List<SelectListItem> listItems = null, IDictionary<string, object> htmlAttributes = null)
        {
            var model = (TimedActionsModel)simpleData;
            
            return new MvcHtmlString(helper.QPropertyControl(model.TimedActionsTableModel).ToString());
        }
    }
}
