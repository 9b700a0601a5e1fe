/*
 * Names one chosen role member by its id and its TemplateRoleMemberType.
 */
using Fennorix.Task.Angular.Site.Domain.Roles;

namespace Fennorix.Task.Angular.Site.ApplicationContracts.Roles.InputDtos;

public class RoleMemberInputDto
{
    public Guid Id { get; set; }

    public TemplateRoleMemberType TemplateRoleMemberType { get; set; }
}
