using System;
using System.Collections.Generic;

namespace Fennorix.Form.Dtos.Input
{
    /// <summary>A new designer form of a template version.</summary>
    public class CreateFormInputDto
    {
        public Guid TemplateVersionId { get; set; }
        public Guid TenantId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
