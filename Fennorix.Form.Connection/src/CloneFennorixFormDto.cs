using System;
using System.Collections.Generic;

namespace Fennorix.Form.Connection
{
    /// <summary>
    /// Copies the forms of a version to its copy, with the ids its items took.
    /// </summary>
    public class CloneFennorixFormDto
    {
        public Guid BaseTemplateVersionId { get; set; }

        public Guid NewTemplateVersionId { get; set; }

        public Guid TenantId { get; set; }

        public List<GuidItemMapping> ItemsIdMapping { get; set; }
    }
}
