using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Models.Security
{
    /// <summary>
    /// The installation's licences, under its product and organization.
    /// </summary>
    public class LicenseListModel
    {
        public string ProductName { get; set; }
        public string OrganizationName { get; set; }
        public List<LicenseModel> Licenses { get; set; } = new List<LicenseModel>();
    }
}
