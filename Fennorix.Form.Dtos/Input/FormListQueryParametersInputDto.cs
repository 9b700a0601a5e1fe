using System;
using System.Collections.Generic;

namespace Fennorix.Form.Dtos.Input
{
    public class FormListQueryParametersInputDto
    {
        public Guid TemplateVersionId { get; set; }
    }
}
