using System;
using System.ComponentModel;
using System.Web.Mvc;
using Newtonsoft.Json;

namespace Qframework.Web.Mvc
{
    /// <summary>
    /// What the sites' controllers share: reading posted values and JSON models, and the JSON
    /// replies the scripts expect. A reply is { "result": "OK", "message": ..., "data": ... } or
    /// { "result": "Error", "message": ..., "errors": ... }.
    /// </summary>
    public static class ControllersHelper
    {
        public const string OkResult = "OK";
        public const string ErrorResult = "Error";
        public const string DefaultModelName = "model";

        /// <summary>
        /// The request value that carries a posted collection as JSON.
        /// </summary>
        public const string CollectionName = "collection";

        public const string JsonArrayContentType = "application/json";

        public const string DIRECTORIES_PANEL = "DirectoriesPanel";

        public static class MimeTypes
        {
            public const string ApplicationJson = "application/json";
            public const string TextJson = "text/json";
            public const string TextPlain = "text/plain";
            public const string TextHtml = "text/html";
        }

        /// <summary>
        /// A request value (form, query string, route or cookie), unvalidated so posted markup
        /// reaches the caller; null when absent.
        /// </summary>
        public static string Get(this Controller controller, string name)
        {
            var request = controller.Request;
            return request.Unvalidated.Form[name] ?? request.Unvalidated.QueryString[name]
                   ?? controller.RouteData?.Values[name]?.ToString() ?? request.Cookies[name]?.Value;
        }

        /// <summary>
        /// A request value converted to T: simple types by their converter, anything else read as
        /// JSON; default(T) when absent or empty.
        /// </summary>
        public static T Get<T>(this Controller controller, string name)
        {
            var value = controller.Get(name);
            if (string.IsNullOrEmpty(value))
            {
                return default(T);
            }

            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            var converter = TypeDescriptor.GetConverter(type);
            if (type != typeof(object) && converter.CanConvertFrom(typeof(string)) && !(type.IsClass && type != typeof(string)))
            {
                return (T)converter.ConvertFromInvariantString(value);
            }

            return JsonHelper.DeserializeObject<T>(value);
        }

        /// <summary>
        /// The JSON model posted under the name (model when none is given); default(T) when absent.
        /// </summary>
        public static T Deserialize<T>(this Controller controller, string name = DefaultModelName, TypeNameHandling typeNameHandling = TypeNameHandling.None, DateParseHandling dateParseHandling = DateParseHandling.DateTime)
        {
            var json = controller.Get(name);
            return string.IsNullOrEmpty(json) ? default(T) : JsonHelper.DeserializeObject<T>(json, typeNameHandling, dateParseHandling);
        }

        public static string SerializeOkJson(this Controller controller, object data = null, string message = null)
        {
            return JsonHelper.SerializeObject(new JsonReply { Result = OkResult, Message = message ?? string.Empty, Data = data });
        }

        public static string SerializeErrorJson(this Controller controller, string message, object errors = null)
        {
            return JsonHelper.SerializeObject(new JsonReply { Result = ErrorResult, Message = message ?? string.Empty, Errors = errors });
        }

        /// <summary>
        /// The object itself, with its .NET property names, for script controls that read their
        /// data as it is.
        /// </summary>
        public static string SerializeWithoutCamel(this Controller controller, object data)
        {
            return JsonHelper.SerializeObjectWithoutCamel(data);
        }

        public static ContentResult OkJsonResult(this Controller controller, object data = null)
        {
            return new ContentResult { Content = controller.SerializeOkJson(data), ContentType = MimeTypes.ApplicationJson };
        }

        private class JsonReply
        {
            public string Result { get; set; }

            public string Message { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public object Data { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public object Errors { get; set; }
        }
    }
}
