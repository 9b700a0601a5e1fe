using System;
using System.Collections.Generic;

namespace Fennorix.Form.Connection
{
    /// <summary>
    /// The designer forms of an imported version, with the ids its items took.
    /// </summary>
    public class ImportVersionDto
    {
        public Guid VersionId { get; set; }

        public Guid TenantId { get; set; }

        public List<GuidItemMapping> ItemsIdMapping { get; set; }

        public List<ImportFennorixFormDto> Forms { get; set; }
    }
}
