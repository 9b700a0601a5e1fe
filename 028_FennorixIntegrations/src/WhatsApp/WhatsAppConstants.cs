/*
 * Holds the channel prefix and regex patterns that RequestToContentMapper and WhatsAppValidator
 * repeat inline.
 */
namespace Fennorix.Integrations.WhatsApp
{
    public class WhatsAppConstants
    {
        public const string WhatsAppPrefix = "whatsapp";

        public const string UnicodeEmojiRegex = @"\\u([0-9A-Fa-f]{4})";

        public const string E164ValidationRegex = @"^\+?[1-9]\d{1,14}$";
    }
}
