using System;

namespace Fennorix.Form.Connection
{
    /// <summary>
    /// A data item or role a step requires that its form lacks.
    /// </summary>
    public class MissingElementDto
    {
        public Guid StepId { get; set; }

        public Guid ElementId { get; set; }
    }
}
