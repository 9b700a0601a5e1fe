using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// A role's permission on a dashboard, for one operation.
    /// </summary>
    [Serializable]
    public class CustomDashboardPermissionMessage : PackageItemPermissionMessage
    {
        public DashboardOperation Operation { get; set; }
    }
}
