/*
 * Adds template and version Guids and a name to the inherited points-and-DateTime record.
 */
using System;

namespace Fennorix.BusinessLayer.License
{
    public class TemplatePointsUsage : PointsUsage
    {
        public Guid TemplateId { get; set; }

        public Guid VersionId { get; set; }

        public string TemplateVersionName { get; set; }
    }
}
