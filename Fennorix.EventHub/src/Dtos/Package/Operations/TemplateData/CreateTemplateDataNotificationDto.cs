using System;

namespace Fennorix.EventHub.Dtos.Package.Operations.TemplateData
{
    /// <summary>
    /// A data item of the package was created.
    /// </summary>
    public class CreateTemplateDataNotificationDto : PackageOperationNotificationDto
    {
        public string Name { get; set; }

        public Guid DomainId { get; set; }

        public string DomainName { get; set; }
    }
}
