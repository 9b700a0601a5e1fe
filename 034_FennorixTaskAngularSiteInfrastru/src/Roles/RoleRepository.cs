/*
 * Fetches the possible members of a template role from the backend, using the guest endpoint when
 * the session is not authenticated.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Fennorix.Task.Angular.Site.Domain.Exceptions;
using Fennorix.Task.Angular.Site.Domain.Localization;
using Fennorix.Task.Angular.Site.Domain.Roles;
using Fennorix.Task.Angular.Site.Infrastructure.SellaTor;
using Qframework.WebCore.Authentication.Sessions;

namespace Fennorix.Task.Angular.Site.Infrastructure.SellaTor.Roles;

using System.Threading.Tasks;

public class RoleRepository : FennorixBackendRepositoryBase, IRoleRepository
{
    public RoleRepository(IConfiguration configuration, IQSession session, ILocalizationService localizationService, IHttpContextAccessor httpContextAccessor, ITimeZoneService timeZoneService) : base(configuration, session, localizationService, httpContextAccessor,
        timeZoneService)
    {
    }

    public async Task<List<TemplateRoleMember>> GetPossibleRoleMembers(Guid templateRoleId, Guid versionId, string searchTerm)
    {
        // Both delegates are only built here; HandleRequest invokes just the one chosen on the
        // next lines.
        var getPossibleRoleMembers = () => _client.GetPossibleRoleMembers(templateRoleId, versionId, searchTerm);
        var getPossibleRoleMembersAsGuest = () => _client.GetPossibleRoleMembersAsGuest(templateRoleId, versionId, searchTerm);

        var request = _isGuest ? getPossibleRoleMembersAsGuest : getPossibleRoleMembers;
        // Any failure, whether a transport error or a non-2xx status, comes out as a
        // RoleException.
        var response = await HandleRequest<RoleException>(request, "UnexpectedErrorGettingRoleMembers");
        return await DeserializeResponse<List<TemplateRoleMember>>(response);
    }
}
