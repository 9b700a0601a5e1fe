using System;

namespace Fennorix.BusinessLayer.Messages.Organization.References
{
    /// <summary>
    /// A template chart a member or role has permission on.
    /// </summary>
    [Serializable]
    public class TemplateChartReference
    {
        public Guid ChartId { get; set; }

        public string ChartName { get; set; }

        public Guid PackageId { get; set; }

        public string PackageName { get; set; }
    }
}
