namespace Fennorix.EventHub.Dtos.Package.Operations.DataDomains
{
    /// <summary>
    /// A data domain of the package was created.
    /// </summary>
    public class CreateDataDomainNotificationDto : DataDomainNotificationDto
    {
    }
}
