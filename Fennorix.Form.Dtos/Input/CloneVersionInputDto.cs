using System;
using System.Collections.Generic;

namespace Fennorix.Form.Dtos.Input
{
    /// <summary>Copies the forms of one version into another, with the ids of data and roles mapped.</summary>
    public class CloneVersionInputDto
    {
        public Guid BaseTemplateVersionId { get; set; }
        public Guid NewTemplateVersionId { get; set; }
        public Guid TenantId { get; set; }
        public List<Fennorix.Form.Dtos.Output.GuidItemMappingDto> ItemsIdMapping { get; set; } = new List<Fennorix.Form.Dtos.Output.GuidItemMappingDto>();
    }
}
