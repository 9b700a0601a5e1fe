using System.Collections.Generic;

namespace Fennorix.EventHub.Dtos.Package.Operations.DataDomains
{
    /// <summary>
    /// A data domain of the package was created or updated: its name, type, control and items.
    /// </summary>
    public abstract class DataDomainNotificationDto : PackageOperationNotificationDto
    {
        public string Name { get; set; }

        public string DataType { get; set; }

        public Qframework.Common.ControlType ControlType { get; set; }

        public List<DomainItemDto> DomainItems { get; set; }

        public string PackageId { get; set; }
    }
}
