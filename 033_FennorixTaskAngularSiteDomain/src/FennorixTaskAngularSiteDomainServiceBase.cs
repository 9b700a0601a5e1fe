/*
 * Base for services that need a logger, a session and localized text. All three are required
 * init-only properties that must be set when the service is created.
 */
using Microsoft.Extensions.Logging;
using Qframework.WebCore.Authentication.Sessions;
using Fennorix.Task.Angular.Site.Domain.Localization;

namespace Fennorix.Task.Angular.Site.Domain;

public abstract class FennorixTaskAngularSiteDomainServiceBase
{
    public required ILocalizationService  Localization { private get; init; }
    public required ILogger<FennorixTaskAngularSiteDomainServiceBase> Logger { protected get; init; }
    public required IQSession               Session      { protected get; init; }

    /// <summary>
    /// Derived classes reach localization only through this method, because the Localization getter
    /// is private.
    /// </summary>
    protected string Localize(string key, params object[] args)
        => Localization.Localize(key, args);
}
