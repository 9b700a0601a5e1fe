using System;

namespace Fennorix.Form.Connection
{
    /// <summary>
    /// A designer form of an imported version, with its content.
    /// </summary>
    public class ImportFennorixFormDto
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Content { get; set; }
    }
}
