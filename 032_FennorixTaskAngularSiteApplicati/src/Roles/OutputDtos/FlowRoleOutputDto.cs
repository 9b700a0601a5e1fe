namespace Fennorix.Task.Angular.Site.ApplicationContracts.Roles.OutputDtos;

/// <summary>
/// Represents the output data transfer object for a flow role.
/// A flow role is a role that is assigned to members in a workflow process.
/// It contains information such as the role name, whether multiple members are allowed,
/// and the list of template role members.
/// </summary>
public class FlowRoleOutputDto
{
    /// <summary>
    /// Gets or sets the id of the role.
    /// </summary>
    public Guid Id { get; set; }
    /// <summary>
    /// Gets or sets the name of the role.
    /// </summary>
    public required string Name { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether multiple members are allowed for this role.
    /// </summary>
    public bool AllowsMultipleMembers { get; set; }

    /// <summary>
    /// Role scope option
    /// </summary>
    public ItemScope Scope { get; set; }

    /// <summary>
    /// Gets or sets the list of template role members associated with this role.
    /// </summary>
    public required List<TemplateRoleMemberOutputDto> Members { get; set; }
}
