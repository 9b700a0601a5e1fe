using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Fennorix.Integrations.OpenAI
{
    /// <summary>
    /// Enumeration for different roles in a ChatGPT conversation.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ChatGPTRole
    {
        /// <summary>
        /// Assistant role.
        /// </summary>
        [EnumMember(Value = "assistant")]
        Assistant,

        /// <summary>
        /// System role.
        /// </summary>
        [EnumMember(Value = "system")]
        System,

        /// <summary>
        /// User role.
        /// </summary>
        [EnumMember(Value = "user")]
        User
    }
}
