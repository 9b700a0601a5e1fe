using System;
using System.Collections.Generic;

namespace Fennorix.Form.Dtos.Input
{
    /// <summary>
    /// A form as given to an import: id, name, description and content, with no steps.
    /// </summary>
    public class ImportFormInputDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Content { get; set; }
    }
}
