using System;
using System.Collections.Generic;

namespace Fennorix.Form.Connection
{
    /// <summary>
    /// A step whose form is from the designer, and the data its scope makes editable.
    /// </summary>
    public class StepRequirementsDto
    {
        public Guid Id { get; set; }

        public List<Guid> RequiredDataIds { get; set; }
    }
}
