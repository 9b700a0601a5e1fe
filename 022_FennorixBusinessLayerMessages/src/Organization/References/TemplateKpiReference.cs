using System;

namespace Fennorix.BusinessLayer.Messages.Organization.References
{
    /// <summary>
    /// A template KPI a member or role has permission on.
    /// </summary>
    [Serializable]
    public class TemplateKpiReference
    {
        public Guid KpiId { get; set; }

        public string KpiName { get; set; }

        public Guid PackageId { get; set; }

        public string PackageName { get; set; }
    }
}
