using Fennorix.Task.Angular.Site.Domain.Roles;

namespace Fennorix.Task.Angular.Site.ApplicationContracts.Roles.OutputDtos;

/// <summary>
/// Represents a member of a template role.
/// </summary>
public class TemplateRoleMemberOutputDto
{
    /// <summary>
    /// Gets or sets the id of the template role member.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Gets or sets the name of the template role member.
    /// </summary>
    public required string Name { get; set; }

    /// <summary>
    /// Template role member type.
    /// </summary>
    public TemplateRoleMemberType TemplateRoleMemberType { get; set; }
}
