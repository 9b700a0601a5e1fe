using System.Reflection;
using System.Text.Json;

namespace Fennorix.Task.Angular.Site.Domain.Localization;

/// <summary>
/// The site's texts, from the embedded Texts.json (culture, then key, then text). A culture with no
/// texts of its own gets the neutral ones ("default"); a key with no text is its own text.
/// </summary>
public class LocalizationService : ILocalizationService
{
    private const string NeutralCulture = "default";

    private static readonly Lazy<Dictionary<string, Dictionary<string, string>>> Texts = new(() =>
    {
        using var stream = typeof(LocalizationService).Assembly
            .GetManifestResourceStream("Fennorix.Task.Angular.Site.Domain.Localization.Texts.json")!;
        return JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(stream)!;
    });

    public string Localize(string key, params object[] args)
    {
        var texts = TextsOf(Thread.CurrentThread.CurrentUICulture.Name);
        var text = texts.TryGetValue(key, out var value) ? value : key;
        return args.Length == 0 ? text : string.Format(text, args);
    }

    public System.Threading.Tasks.Task<Dictionary<string, string>> GetLocalizationsByCulture(string culture)
    {
        return System.Threading.Tasks.Task.FromResult(new Dictionary<string, string>(TextsOf(culture)));
    }

    private static Dictionary<string, string> TextsOf(string culture)
    {
        if (!string.IsNullOrEmpty(culture))
        {
            if (Texts.Value.TryGetValue(culture, out var texts))
                return texts;
            var neutral = culture.Split('-')[0];
            if (Texts.Value.TryGetValue(neutral, out texts))
                return texts;
        }
        return Texts.Value[NeutralCulture];
    }
}
