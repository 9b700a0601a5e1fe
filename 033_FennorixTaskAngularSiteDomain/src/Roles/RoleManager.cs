namespace Fennorix.Task.Angular.Site.Domain.Roles;

/// <summary>
/// Forwards role member lookups to the repository, with no filtering and no checks.
/// </summary>
public class RoleManager(IRoleRepository roleRepository) : FennorixTaskAngularSiteDomainServiceBase, IRoleManager
{
    public System.Threading.Tasks.Task<List<TemplateRoleMember>> GetPossibleRoleMembers(Guid templateRoleId, Guid versionId, string searchTerm)
        => roleRepository.GetPossibleRoleMembers(templateRoleId, versionId, searchTerm);
}
