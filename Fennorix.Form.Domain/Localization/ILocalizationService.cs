namespace Fennorix.Form.Domain.Localization;

/// <summary>
/// Turns a message key and its arguments into text.
/// </summary>
public interface ILocalizationService
{
    string Localize(string key, params object[] args);
}
