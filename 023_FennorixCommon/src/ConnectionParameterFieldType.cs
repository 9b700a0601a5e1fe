/*
 * Enumerates connection parameter field kinds; the converter writes each value to JSON by member
 * name, not number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Fennorix.Common
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ConnectionParameterFieldType
    {
        Text,
        Secret,
        LongSecret,
    }
}
