/*
 * Pairs a role id with the members chosen for that role.
 */
namespace Fennorix.Task.Angular.Site.ApplicationContracts.Roles.InputDtos;

public class FlowRoleInputDto
{
    public Guid Id { get; set; }

    public List<RoleMemberInputDto> Members { get; set; } = [];
}
