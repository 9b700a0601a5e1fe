/*
 * These are the concrete Jira document nodes: a doc root and paragraphs hold lists of child nodes,
 * text nodes hold a string, and each class serializes with camel-case names and a fixed type.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Fennorix.Integrations.Atlassian.Jira
{
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class DocContent : BaseContent
    {
        /// <summary>
        /// Defaults to 1, so a new document carries a version even when the caller never sets one.
        /// </summary>
        public int Version { get; set; } = 1;
        public override ContentType Type => ContentType.Doc;
        /// <summary>
        /// Typed as the base class so paragraph and text nodes can be mixed, and Json.NET writes
        /// each element by its runtime type.
        /// </summary>
        public List<BaseContent> Content { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class TextContent : BaseContent
    {
        public override ContentType Type => ContentType.Text;
        public string Text { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class ParagraphContent : BaseContent
    {
        public override ContentType Type => ContentType.Paragraph;
        public List<BaseContent> Content { get; set; }

    }
}
