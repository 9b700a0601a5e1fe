/*
 * Builds documentation links from a configured base address, the current thread culture's language
 * and a section name. It also rewrites `${DocLink:section}` tags in text into such links:
 * `SetLinks` finds each tag and passes the captured section to `GetLinkFor`, which joins base,
 * language and section with slashes.
 */
using System;
using System.Text.RegularExpressions;
using Qframework.Web.Mvc;

namespace Fennorix.Mvc.Helpers
{
    public static class DocumentationHelper
    {
        /// <summary>
        /// The lazy `.*?` stops at the first closing brace, so "${DocLink:Intro} and
        /// ${DocLink:Setup}" gives two matches, Intro and Setup.
        /// </summary>
        private static readonly Regex DocsLinkReplaceRegex = new Regex(@"\$\{DocLink:(.*?)}", RegexOptions.Compiled);

        private static string DocumentationBaseUrl
        {
            get => WebPropertiesHelper.CustomConfig["documentation"];
        }

        /// <summary>
        /// F1 support for doc urls
        /// </summary>
        /// <param name="section">A Markdown section (Title)</param>
        /// <returns>a link to documentation section, like: https://docs.example/en/section</returns>
        public static string GetLinkFor(string section)
        {
            // An empty section gives an empty string rather than a bare base link, so a tag like
            // "${DocLink:}" is simply removed from the text.
            if (string.IsNullOrEmpty(section))
            {
                return string.Empty;
            }

            // Example: with base "B", a Spanish culture and section "Intro", the result is
            // "B/es/Intro".
            return DocumentationBaseUrl + "/" + GetLanguage() + "/" + section;
        }

        /// <summary>
        /// Resolve ${DocLink} tags
        /// </summary>
        /// <param name="text">Markdown text</param>
        /// <returns></returns>
        public static string SetLinks(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            return DocsLinkReplaceRegex.Replace(text, match => GetLinkFor(match.Groups[1].Value));
        }

        private static string GetLanguage()
        {

            // Only Spanish maps to its own path; every other culture falls through to "en".
            switch (System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName)
            {
                case "es":
                    return "es";

                case "en":
                default:
                    return "en";
            }
        }
    }
}
