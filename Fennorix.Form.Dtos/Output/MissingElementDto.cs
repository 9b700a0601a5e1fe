using System;
using System.Collections.Generic;

namespace Fennorix.Form.Dtos.Output
{
    /// <summary>A data item or role a step requires that no form of the version holds for that step.</summary>
    public class MissingElementDto
    {
        public Guid StepId { get; set; }
        public Guid ElementId { get; set; }
    }
}
