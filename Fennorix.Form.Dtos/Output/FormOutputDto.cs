using System;
using System.Collections.Generic;

namespace Fennorix.Form.Dtos.Output
{
    /// <summary>
    /// A form as returned, with the tenant and template version it belongs to.
    /// </summary>
    public class FormOutputDto
    {
        public Guid Id { get; set; }
        public Guid TenantId { get; set; }
        public Guid TemplateVersionId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Content { get; set; }
    }
}
