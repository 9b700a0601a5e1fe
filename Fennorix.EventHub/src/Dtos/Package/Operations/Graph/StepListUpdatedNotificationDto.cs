using System.Collections.Generic;

namespace Fennorix.EventHub.Dtos.Package.Operations.Graph
{
    /// <summary>
    /// The graph of the version changed; these are its steps a user acts on.
    /// </summary>
    public class StepListUpdatedNotificationDto : PackageOperationNotificationDto
    {
        public List<StepNotificationDto> Steps { get; set; }
    }
}
