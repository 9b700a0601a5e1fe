/*
 * Resolves ${name} keys to resource strings, returning the input unchanged when it is empty, has
 * no token, or has no matching resource.
 */
using System.Text.RegularExpressions;
using Fennorix.Common.Integrations.Properties;

namespace Fennorix.Common.Integrations {
    public static class LocalizationHelper {
        public static string Localize(string key) {
            if (string.IsNullOrEmpty(key))
                return key;

            Match match = ResourceRegex.Match(key);
            if (!match.Success)
                return key;

            // The capture is greedy, so "${A}x${B}" looks up "A}x${B".
            return Resources.ResourceManager.GetString(match.Groups[1].Value) ?? key;
        }

        static readonly Regex ResourceRegex = new Regex(@"\$\{(.*)}");
    }
}
