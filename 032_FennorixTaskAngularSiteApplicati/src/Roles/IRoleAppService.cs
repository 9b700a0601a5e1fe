using Fennorix.Task.Angular.Site.ApplicationContracts.Roles.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Shared;

namespace Fennorix.Task.Angular.Site.ApplicationContracts.Roles;

/// <summary>
/// Member lookup for a template role, scoped to one template version. Results are wrapped in
/// EntityActionResultDto, so callers check Success, not only the list.
/// </summary>
public interface IRoleAppService
{
    /// <summary>
    /// Returns all possible Members of the Template Role
    /// </summary>
    /// <param name="templateRoleId">The ID of the template role.</param>
    /// <param name="versionId">The ID of the template version.</param>
    /// <param name="searchTerm">The term used to filter the members.</param>
    /// <returns>The possible members of the template role.</returns>
    Task<EntityActionResultDto<List<TemplateRoleMemberOutputDto>>> GetPossibleRoleMembers(Guid templateRoleId, Guid versionId, string searchTerm);
}
