using Fennorix.Integrations.WhatsApp.Requests;
using Fennorix.Integrations.WhatsApp.Response;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Fennorix.Integrations.WhatsApp
{
    public static class RequestToContentMapper
    {
        /// <summary>
        /// The sender field is not set here; WhatsAppClient appends "From" afterwards. Example: To
        /// "123" becomes "whatsapp:+123".
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> ToKeyValuePair(this SendMessageRequest sendRequest)
        {
            return new[]
            {
                new KeyValuePair<string, string>("To", $"whatsapp:{GetToString(sendRequest.To)}"),
                new KeyValuePair<string, string>("Body", ReplaceUnicodeWithEmoji(sendRequest.Body))
            };;
        }

        public static IEnumerable<KeyValuePair<string, string>> ToKeyValuePair(this SendMessageWithTemplateRequest sendRequest)
        {
            var cleanValues = new Dictionary<string, string>();

            // Every value becomes its ToString text and null becomes "", so a value 5 under "a"
            // and a null under "b" serialize as {"a":"5","b":""}.
            foreach (var kvp in sendRequest.ContentVariables)
            {
                cleanValues.Add(kvp.Key, kvp.Value != null ? kvp.Value.ToString() : string.Empty);
            }

            return new[]
            {
                new KeyValuePair<string, string>("To", $"whatsapp:{GetToString(sendRequest.To)}"),
                new KeyValuePair<string, string>("ContentSid", sendRequest.ContentTemplateId),
                new KeyValuePair<string, string>("ContentVariables", JsonConvert.SerializeObject(cleanValues))
            };
        }

        public static string ReplaceUnicodeWithEmoji(string input)
        {
            var regex = new Regex(@"\\u([0-9A-Fa-f]{4})");

            var result = regex.Replace(input, match =>
            {
                int codePoint = int.Parse(match.Groups[1].Value, System.Globalization.NumberStyles.HexNumber);
                return ((char)codePoint).ToString();
            });

            return result;
        }

        private static string GetToString (string to)
        {
            if (to.StartsWith("+"))
            {
                return to;
            }

            return "+" + to;
        }

        private static bool IsValidJson(this string strInput)
        {
            if (string.IsNullOrWhiteSpace(strInput))
                return false;

            strInput = strInput.Trim();
            // Only trimmed text wrapped in braces or brackets that Json.NET also parses counts, so
            // " [1,2] " gives true while "42" gives false.
            if ((strInput.StartsWith("{") && strInput.EndsWith("}")) || // For object
                (strInput.StartsWith("[") && strInput.EndsWith("]")))   // For array
            {
                try
                {
                    var obj = JsonConvert.DeserializeObject(strInput);
                    return true;
                }
                catch
                {
                    // Parsing failed - not a valid JSON
                    return false;
                }
            }

            return false;
        }
    }
}
