/*
 * Gives application services required, init-only localization, logging and mapping dependencies
 * that subclasses can read.
 */
using AutoMapper;
using Microsoft.Extensions.Logging;
using Fennorix.Form.Domain;
using Fennorix.Form.Domain.Localization;

namespace Fennorix.Form.Application;

public class FennorixFormAppServiceBase
{
    /// <summary>
    /// Its getter is private, so subclasses can reach localized text only through Localize.
    /// </summary>
    public required ILocalizationService Localization {private get; init; }
    public required ILogger<FennorixFormDomainServiceBase> Logger {protected get; init; }
    public required IMapper Mapper {protected get; init; }
    
    protected string Localize(string key, params object[] args)
    {
        return Localization.Localize(key, args);
    }
}
