using System;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Models.Security
{
    /// <summary>
    /// A licence as the administration site lists it: its kind, limits, state and due date, and the
    /// server and tenant it is used on.
    /// </summary>
    public class LicenseModel
    {
        public string OrganizationName { get; set; }
        public ProductLicenseType LicenseType { get; set; }
        public double ExecutionPointsLimit { get; set; }
        public double GuestExecutionPointsLimit { get; set; }
        public double StorageMaxSizeQuotaRatio { get; set; }
        public string State { get; set; }
        public DateTime DueDate { get; set; }
        public string EditUrl { get; set; }
        public string OrganizationUrl { get; set; }
        public string DetailsUrl { get; set; }
        public string PersistUrl { get; set; }
        public string ServerUrl { get; set; }
        public string ServerName { get; set; }
        public string TenantName { get; set; }
        public int TenantPort { get; set; }
        public string TenantVirtualDirectory { get; set; }
        public int TenantUsersCount { get; set; }
        public object ServerTenantNode { get; set; }
        public object ServerTenantUsageStatistics { get; set; }
    }
}
