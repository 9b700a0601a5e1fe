/*
 * Jira document content nodes derive from this abstract base, and each node exposes a Type that
 * the string enum converter writes as the lowercase names given on the members below.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Fennorix.Integrations.Atlassian.Jira
{
    public abstract class BaseContent
    {
        public abstract ContentType Type { get; }

        [JsonConverter(typeof(StringEnumConverter))]
        public enum ContentType
        {
            [EnumMember(Value = "paragraph")]
            Paragraph,
            [EnumMember(Value = "text")]
            Text,
            [EnumMember(Value = "doc")]
            Doc
        }
    }
}
