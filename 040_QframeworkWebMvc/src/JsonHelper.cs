using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Qframework.Web.Mvc
{
    /// <summary>
    /// JSON as the site's scripts read it: camelCase names and enums by name by default; the
    /// WithoutCamel forms keep the .NET names. Type names ("$type") that a caller lets in are
    /// read only for the product's own types (ApplicationTypesBinder).
    /// </summary>
    public static class JsonHelper
    {
        public static JsonSerializerSettings CreateSettings(IContractResolver contractResolver, DateParseHandling dateParseHandling = DateParseHandling.DateTime, TypeNameHandling typeNameHandling = TypeNameHandling.None)
        {
            return new JsonSerializerSettings
            {
                ContractResolver = contractResolver,
                DateParseHandling = dateParseHandling,
                TypeNameHandling = typeNameHandling,
                SerializationBinder = new ApplicationTypesBinder(),
                Converters = new List<JsonConverter> { new StringEnumConverter() }
            };
        }

        public static string SerializeObject(object value, DateParseHandling dateParseHandling = DateParseHandling.DateTime)
        {
            return JsonConvert.SerializeObject(value, CreateSettings(new CamelCasePropertyNamesContractResolver(), dateParseHandling));
        }

        public static string SerializeObjectWithoutCamel(this object value, DateParseHandling dateParseHandling = DateParseHandling.DateTime)
        {
            return JsonConvert.SerializeObject(value, CreateSettings(new DefaultContractResolver(), dateParseHandling));
        }

        /// <summary>
        /// For JSON written inside a page's script: &lt;, &gt;, &amp; and quotes are escaped so the
        /// text cannot close the script block.
        /// </summary>
        public static string SerializeObjectWithoutCamelAndEscape(object value)
        {
            var settings = CreateSettings(new DefaultContractResolver());
            settings.StringEscapeHandling = StringEscapeHandling.EscapeHtml;
            return JsonConvert.SerializeObject(value, settings);
        }

        public static string SerializeObjectLowercase(object value)
        {
            return JsonConvert.SerializeObject(value, CreateSettings(new LowercaseContractResolver()));
        }

        public static T DeserializeObject<T>(string json, TypeNameHandling typeNameHandling = TypeNameHandling.None, DateParseHandling dateParseHandling = DateParseHandling.DateTime)
        {
            return JsonConvert.DeserializeObject<T>(json, CreateSettings(new DefaultContractResolver(), dateParseHandling, typeNameHandling));
        }

        public static object DeserializeObject(string json, Type type, TypeNameHandling typeNameHandling = TypeNameHandling.None, DateParseHandling dateParseHandling = DateParseHandling.DateTime)
        {
            return JsonConvert.DeserializeObject(json, type, CreateSettings(new DefaultContractResolver(), dateParseHandling, typeNameHandling));
        }

        private class LowercaseContractResolver : DefaultContractResolver
        {
            protected override string ResolvePropertyName(string propertyName)
            {
                return propertyName.ToLowerInvariant();
            }
        }
    }
}
