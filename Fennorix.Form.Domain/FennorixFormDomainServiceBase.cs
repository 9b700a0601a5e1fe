using Microsoft.Extensions.Logging;
using Fennorix.Form.Domain.Localization;

namespace Fennorix.Form.Domain;

/// <summary>
/// Base for the domain services; its members are set at construction through required init properties.
/// </summary>
public abstract class FennorixFormDomainServiceBase
{
    public required ILocalizationService Localization { private get; init; }
    public required ILogger<FennorixFormDomainServiceBase> Logger { protected get; init; }

    protected string Localize(string key, params object[] args) => Localization.Localize(key, args);
}
