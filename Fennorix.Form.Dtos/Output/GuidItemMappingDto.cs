using System;
using System.Collections.Generic;

namespace Fennorix.Form.Dtos.Output
{
    /// <summary>An old id and the id that replaces it.</summary>
    public class GuidItemMappingDto
    {
        public Guid OldId { get; set; }
        public Guid NewId { get; set; }
    }
}
