using System;

namespace Fennorix.BusinessLayer.Templates
{
    /// <summary>
    /// What every node of a version's graph has: its id.
    /// </summary>
    public abstract class TemplateStepBase
    {
        public Guid Id { get; set; }
    }
}
