using System;

namespace Fennorix.EventHub.Dtos.Package.Operations.Graph
{
    /// <summary>
    /// A step of a version's graph that a user acts on.
    /// </summary>
    public class StepNotificationDto
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public InteractiveStepType StepType { get; set; }
    }
}
