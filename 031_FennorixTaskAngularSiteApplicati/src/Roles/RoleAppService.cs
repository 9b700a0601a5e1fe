/*
 * Looks up the possible members of a template role in a given version, narrowed by a search term,
 * and returns them mapped to output objects with a localized message.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.Extensions.Logging;
using Fennorix.Task.Angular.Site.ApplicationContracts.Roles;
using Fennorix.Task.Angular.Site.ApplicationContracts.Roles.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Shared;
using Fennorix.Task.Angular.Site.Domain.Exceptions;
using Fennorix.Task.Angular.Site.Domain.Roles;

namespace Fennorix.Task.Angular.Site.Application.Roles
{
    public class RoleAppService : FennorixTaskAngularSiteAppServiceBase, IRoleAppService
    {
        private readonly IRoleManager _roleManager;

        public RoleAppService(IRoleManager roleManager)
        {
            _roleManager = roleManager;
        }

        public async Task<EntityActionResultDto<List<TemplateRoleMemberOutputDto>>>
            GetPossibleRoleMembers(Guid templateRoleId, Guid versionId, string searchTerm)
        {
            try
            {
                var domain = await _roleManager.GetPossibleRoleMembers(templateRoleId, versionId, searchTerm);
            
                // The manager's result is mapped as a whole list, one output object per element.
                var entity = Mapper.Map<List<TemplateRoleMemberOutputDto>>(domain);
            
                return new EntityActionResultDto<List<TemplateRoleMemberOutputDto>>
                {
                    Entity = entity,
                    Message = Localize("PossibleRoleMembersObtained")
                };
            }
            catch (Exception exception)
            {
                // Every exception from the lookup or the mapping ends here. It is logged with its
                // details, then replaced by a DataNotFoundException that carries only the
                // localized message, so callers see the same exception type whatever went wrong.
                Logger.LogError(exception, Localize("ErrorGettingPossibleRoleMembers"));
                throw new DataNotFoundException(Localize("ErrorGettingPossibleRoleMembers"));
            }
        }
    }
}
