namespace Fennorix.EventHub.Dtos.Package.Operations.TemplateRoles
{
    /// <summary>
    /// A role of the package was updated.
    /// </summary>
    public class UpdateTemplateRoleNotificationDto : PackageOperationNotificationDto
    {
        public string Name { get; set; }
    }
}
