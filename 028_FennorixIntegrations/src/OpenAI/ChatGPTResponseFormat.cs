using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Fennorix.Integrations.OpenAI
{
    /// <summary>
    /// Enumeration for different response formats in ChatGPT.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ChatGPTResponseFormat
    {
        /// <summary>
        /// Represents a text response format.
        /// </summary>
        [EnumMember(Value = "text")]
        Text,

        /// <summary>
        /// Represents a JSON response format.
        /// </summary>
        [EnumMember(Value = "json_object")]
        Json
    }
}
