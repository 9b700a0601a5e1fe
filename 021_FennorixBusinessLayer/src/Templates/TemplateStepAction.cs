using System;

namespace Fennorix.BusinessLayer.Templates
{
    /// <summary>
    /// A timed action (reminder, alert) of a template step.
    /// </summary>
    public class TemplateStepAction
    {
        public Guid Id { get; set; }
    }
}
