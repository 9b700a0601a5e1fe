namespace Fennorix.Task.Angular.Site.ApplicationContracts.Localization;

/// <summary>
/// Application Service for localization
/// </summary>
public interface ILocalizationAppService
{
    /// <summary>
    /// Gets the localization by culture.
    /// </summary>
    /// <param name="culture">The culture.</param>
    /// <returns>The localization by culture.</returns>
    Task<Dictionary<string, string>> GetLocalizationsByCulture(string culture);
}
