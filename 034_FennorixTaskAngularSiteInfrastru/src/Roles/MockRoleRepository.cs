/*
 * Serves role-member lookups from a fixed in-memory list, filtered by name, without any backend
 * call.
 */
using Fennorix.Task.Angular.Site.Domain.Roles;

namespace Fennorix.Task.Angular.Site.Infrastructure.SellaTor.Roles;

using System.Threading.Tasks;

public class MockRoleRepository : IRoleRepository
{
    public Task<List<TemplateRoleMember>> GetPossibleRoleMembers(Guid templateRoleId, Guid versionId, string searchTerm)
    {
        // The list is rebuilt on each call, so every member gets a new Guid each time and ids
        // never match between calls.
        return Task.FromResult(
            new List<TemplateRoleMember>
            {
                    new TemplateRoleMember(Guid.NewGuid(), "Elena", TemplateRoleMemberType.User),
                    new TemplateRoleMember(Guid.NewGuid(), "Lucas", TemplateRoleMemberType.User),
                    new TemplateRoleMember(Guid.NewGuid(), "Técnicos", TemplateRoleMemberType.Group),
                    new TemplateRoleMember(Guid.NewGuid(), "Técnicos (Ext.)", TemplateRoleMemberType.Group),
                    new TemplateRoleMember(Guid.NewGuid(), "Soporte", TemplateRoleMemberType.Role)
            }.Where(m => m.Name.ToLowerInvariant().Contains(searchTerm.ToLowerInvariant())).ToList());
    }
}
