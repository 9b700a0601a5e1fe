namespace Fennorix.EventHub.Dtos.Package.Operations.TemplateRoles
{
    /// <summary>
    /// A role of the package was deleted.
    /// </summary>
    public class DeleteTemplateRoleNotificationDto : PackageOperationNotificationDto
    {
    }
}
