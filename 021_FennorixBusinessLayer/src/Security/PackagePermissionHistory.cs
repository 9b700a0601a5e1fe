using System;

namespace Fennorix.BusinessLayer.Security
{
    /// <summary>
    /// A package operation given to (Create) or taken from (Delete) a role, by whom and when.
    /// </summary>
    public class PackagePermissionHistory
    {
        public DateTime Date { get; set; }

        public string RoleName { get; set; }

        public string PackageName { get; set; }

        public string Operation { get; set; }

        public string Action { get; set; }

        public string ModifiedBy { get; set; }
    }
}
