namespace Fennorix.EventHub.Dtos.Package.Operations.DataDomains
{
    /// <summary>
    /// A data domain of the package was updated.
    /// </summary>
    public class UpdateDataDomainNotificationDto : DataDomainNotificationDto
    {
    }
}
