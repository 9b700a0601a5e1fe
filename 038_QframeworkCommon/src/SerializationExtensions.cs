using Newtonsoft.Json;

namespace Qframework.Common
{
    /// <summary>
    /// An object as the JSON a page's script reads.
    /// </summary>
    public static class SerializationExtensions
    {
        public static string SerializeToJson(this object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
