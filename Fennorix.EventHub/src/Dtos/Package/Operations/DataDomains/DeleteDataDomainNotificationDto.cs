namespace Fennorix.EventHub.Dtos.Package.Operations.DataDomains
{
    /// <summary>
    /// A data domain of the package was deleted.
    /// </summary>
    public class DeleteDataDomainNotificationDto : PackageOperationNotificationDto
    {
    }
}
