namespace Fennorix.EventHub.Dtos.Package.Operations.TemplateRoles
{
    /// <summary>
    /// A role of the package was created.
    /// </summary>
    public class CreateTemplateRoleNotificationDto : PackageOperationNotificationDto
    {
        public string Name { get; set; }
    }
}
