namespace Fennorix.EventHub.Dtos.Package.Operations.TemplateData
{
    /// <summary>
    /// A data item of the package was deleted.
    /// </summary>
    public class DeleteTemplateDataNotificationDto : PackageOperationNotificationDto
    {
    }
}
