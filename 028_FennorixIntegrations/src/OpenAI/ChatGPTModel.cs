using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Fennorix.Integrations.OpenAI
{
    /// <summary>
    /// Enumeration for different ChatGPT models.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ChatGPTModel
    {
        /// <summary>
        /// GPT-3.5 Turbo model.
        /// </summary>
        [EnumMember(Value = "gpt-3.5-turbo")]
        GPT35Turbo,

        /// <summary>
        /// GPT-3.5 Turbo 16K model.
        /// </summary>
        [EnumMember(Value = "gpt-3.5-turbo-16k")]
        GPT35Turbo_16K,

        /// <summary>
        /// GPT-4 model.
        /// </summary>
        [EnumMember(Value = "gpt-4")]
        GPT4,

        /// <summary>
        /// GPT-4 model with 32K token limit.
        /// </summary>
        [EnumMember(Value = "gpt-4-32k")]
        GPT4_32K
    }
}
