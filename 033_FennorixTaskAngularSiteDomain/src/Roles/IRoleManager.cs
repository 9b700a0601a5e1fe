namespace Fennorix.Task.Angular.Site.Domain.Roles;

public interface IRoleManager
{
    /// <summary>
    /// Possible members of a template role in one version, searched by searchTerm.
    /// </summary>
    System.Threading.Tasks.Task<List<TemplateRoleMember>> GetPossibleRoleMembers(Guid templateRoleId, Guid versionId, string searchTerm);
}
