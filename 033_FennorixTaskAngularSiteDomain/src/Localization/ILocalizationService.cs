namespace Fennorix.Task.Angular.Site.Domain.Localization;

public interface ILocalizationService
{
    string Localize(string key, params object[] args);

    /// <summary>
    /// All localized texts of one culture, keyed by localization key.
    /// </summary>
    Task<Dictionary<string, string>> GetLocalizationsByCulture(string culture);
}
