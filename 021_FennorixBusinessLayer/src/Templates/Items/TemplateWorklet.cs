using System;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// A worklet a version's steps refer to (its fuller model comes with the flows area).
    /// </summary>
    public class TemplateWorklet
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
