using System;
using System.Collections.Generic;

namespace Fennorix.Form.Dtos.Input
{
    /// <summary>Forms of an imported version, with the ids of data and roles mapped.</summary>
    public class ImportVersionInputDto
    {
        public Guid VersionId { get; set; }
        public Guid TenantId { get; set; }
        public List<Fennorix.Form.Dtos.Output.GuidItemMappingDto> ItemsIdMapping { get; set; } = new List<Fennorix.Form.Dtos.Output.GuidItemMappingDto>();
        public List<ImportFormInputDto> Forms { get; set; } = new List<ImportFormInputDto>();
    }
}
