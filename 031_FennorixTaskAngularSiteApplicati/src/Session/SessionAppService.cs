/*
 * Returns the current user as an output object: the session manager supplies the user, the
 * inherited AutoMapper instance converts it, and the result is wrapped with a localized success
 * message.
 */
using System.Threading.Tasks;
using AutoMapper;
using Fennorix.Task.Angular.Site.ApplicationContracts.Session;
using Fennorix.Task.Angular.Site.ApplicationContracts.Session.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Shared;
using Fennorix.Task.Angular.Site.Domain.Session;

namespace Fennorix.Task.Angular.Site.Application.Session
{
    public class SessionAppService : FennorixTaskAngularSiteAppServiceBase, ISessionAppService
    {
        private readonly ISessionManager _sessionManager;

        public SessionAppService(ISessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }

        public async Task<EntityActionResultDto<CurrentUserOutputDto>> GetCurrentUser()
        {
            // Any exception from the session manager propagates to the caller; no failure result
            // is built here.
            var currentUser = await _sessionManager.GetCurrentUser();
            var entity = Mapper.Map<CurrentUserOutputDto>(currentUser);
            return new EntityActionResultDto<CurrentUserOutputDto>()
            {
                Entity = entity,
                Message = Localize("CurrentUserObtainedSuccessfully")
            };
        }
    }
}
