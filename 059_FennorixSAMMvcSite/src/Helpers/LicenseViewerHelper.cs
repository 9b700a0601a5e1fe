using System.Collections.Generic;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.SAM.Mvc.Site.ViewModels.Panels;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.SAM.Mvc.Site.Helpers
{
    /// <summary>
    /// A licence as a row of the licence viewer's table.
    /// </summary>
    public static class LicenseViewerHelper
    {
        /// <summary>
        /// The row the licence list panel makes of the licence.
        /// </summary>
        public static Dictionary<string, object> GetRowData(LicenseModel license, string organizationName)
        {
            var panel = new LicenseListPanel(new LicenseListModel { OrganizationName = organizationName, Licenses = { license } });
            return ((List<Dictionary<string, object>>)((TablePropertyModel)panel.GetProperty("licenses")).DataList)[0];
        }
    }
}
