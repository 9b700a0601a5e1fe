/*
 * Base class for application services: it holds the injected localization, logger and mapper, and
 * turns a localization key plus format arguments into text through Localize.
 */
using Microsoft.Extensions.Logging;
using Fennorix.Task.Angular.Site.Domain.Localization;
using AutoMapper;

namespace Fennorix.Task.Angular.Site.Application;

public class FennorixTaskAngularSiteAppServiceBase
{
    public required ILocalizationService Localization { private get; init; }

    public required ILogger<FennorixTaskAngularSiteAppServiceBase> Logger { protected get; init; }

    public required IMapper Mapper { protected get; init; }

    protected string Localize(string key, params object[] args)
    {
        return Localization.Localize(key, args);
    }
}
