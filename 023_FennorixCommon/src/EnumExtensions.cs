/*
 * Maps a SupportedTenantLanguages value to the lowercase form of its enum name.
 */
namespace Fennorix.Common;

public static class EnumExtensions
{
    public static string ToTwoLetterISOName(this SupportedTenantLanguages language) =>
        language.ToString().ToLower();
}
