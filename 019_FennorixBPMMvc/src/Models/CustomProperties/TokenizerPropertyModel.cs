/*
 * Holds the tokenizer settings of a tag-style property and the list of tokens the property holds.
 * Tokens are added one at a time or parsed from a comma-separated tag string. In that string, each
 * piece is tested against the shared COMPLEX_TAGS_REGEX: a match with left group "D" becomes a
 * Data token and "T" a TemplateParameter token, using the right group as the value. Any piece that
 * does not match is kept whole as a Literal token.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Fennorix.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// Holds typed tokens for a tag-style property. Tokens is only populated through AddToken and
    /// AddTokensFromTagList, and both create the list if it does not exist yet.
    /// </summary>
    public class TokenizerPropertyModel : BPMPropertyModel
    {
        /// <summary>
        /// StringEnumConverter writes the enum name, not its number, to JSON and reads it back the
        /// same way.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public TokenizerType Type { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public TokenizerValueFormat ValueFormat { get; set; }

        public bool AllowsMultipleValues { get; set; }

        public bool AllowsLiteralValues { get; set; }

        public string Placeholder { get; set; }

        /// <summary>
        /// JsonProperty is needed because Newtonsoft skips non-public members by default. The list
        /// stays null until the first token is added.
        /// </summary>
        [JsonProperty]
        protected List<Token> Tokens { get; set; }

        public void AddToken(Token token)
        {
            if (Tokens == null) Tokens = new List<Token>();
            Tokens.Add(token);
        }

        public void AddTokensFromTagList(string tags)
        {
            // Null or empty input returns before the list is created, so Tokens can still be null
            // afterwards.
            if (string.IsNullOrEmpty(tags)) return;
            if (Tokens == null) Tokens = new List<Token>();

            // RemoveEmptyEntries drops empty pieces, so "a,,b" yields two items. Pieces are not
            // trimmed, so the item in "a, b" keeps its leading space.
            var tokenArray = tags.Split(new[] {','}, System.StringSplitOptions.RemoveEmptyEntries);
            
            foreach (var item in tokenArray)
            {
                var match = Constants.COMPLEX_TAGS_REGEX.Match(item);

                if (match.Success)
                {
                    var left = match.Groups["left"].Value;
                    var right = match.Groups["right"].Value;

                    // A match whose left group is neither "D" nor "T" adds no token at all.
                    if (left == "D")
                        Tokens.Add(new Token { Value = right, SourceType = TokenizerSourceType.Data });
                    else if (left == "T")
                        Tokens.Add(new Token { Value = right, SourceType = TokenizerSourceType.TemplateParameter });
                }
                else
                {
                    Tokens.Add(new Token { Value = item, SourceType = TokenizerSourceType.Literal });
                }
            }
        }

        public class Token
        {
            public string Value { get; set; }
            public TokenizerSourceType SourceType { get; set; }
        }
    }
}
