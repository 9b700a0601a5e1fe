using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Fennorix.Task.Angular.Site.Domain.Exceptions;
using Fennorix.Task.Angular.Site.Domain.Localization;
using Fennorix.Task.Angular.Site.Domain.Session;
using Qframework.WebCore.Authentication.Sessions;

namespace Fennorix.Task.Angular.Site.Infrastructure.SellaTor.Session;

using System.Threading.Tasks;

public class CurrentUserRepository : FennorixBackendRepositoryBase, ICurrentUserRepository
{
    public CurrentUserRepository(IConfiguration configuration, IQSession session, ILocalizationService localizationService, IHttpContextAccessor httpContextAccessor,
        ITimeZoneService timeZoneService) : base(configuration, session, localizationService, httpContextAccessor, timeZoneService)
    {
    }

    public async Task<CurrentUser?> GetCurrentUser()
    {
        // Guests never call the user endpoint; they go through GetGuestUser.
        if (_isGuest)
        {
            return await GetGuestUser();
        }

        var response = await HandleRequest<UserException>(_client.GetCurrentUser, "UnexpectedErrorGettingUser");
        var user = await DeserializeResponse<CurrentUser>(response);
        // The backend's Windows id is replaced by its IANA form, so "W. Europe Standard Time"
        // becomes "Europe/Berlin". An id that cannot be converted becomes an empty string.
        user!.TimeZone = TimeZoneInfo.TryConvertWindowsIdToIanaId(user!.TimeZone, out var currentUserValidIanaTimezone) ? currentUserValidIanaTimezone : string.Empty;
        return user;
    }

    private async Task<CurrentUser?> GetGuestUser()
    {
        var response = await HandleRequest<UserException>(request: () => _client.GetGuestTimeZone(), "UnexpectedErrorGettingUser");
        var successfullyConvertGuestTimezone = TimeZoneInfo.TryConvertWindowsIdToIanaId(await DeserializeResponse<string>(response), out var guestTimeZone);

        // The id and name are fixed values rather than values from the backend; only the time zone
        // depends on the response.
        return new CurrentUser()
        {
            UserId = new Guid("00000000-0000-0000-0000-000000000002"),
            UserName = "Guest",
            TimeZone = successfullyConvertGuestTimezone ? guestTimeZone! : string.Empty
        };
    }
}
