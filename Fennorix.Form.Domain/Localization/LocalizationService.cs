namespace Fennorix.Form.Domain.Localization;

/// <summary>
/// The form application ships no texts of its own: a key is its own text, formatted with its arguments.
/// </summary>
public class LocalizationService : ILocalizationService
{
    public string Localize(string key, params object[] args) => args.Length == 0 ? key : string.Format(key, args);
}
