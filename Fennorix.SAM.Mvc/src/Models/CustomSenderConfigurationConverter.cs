using System;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fennorix.SAM.Mvc.Models
{
    /// <summary>
    /// Reads a tenant's own settings of a sender: its configuration is the model of the sender's type
    /// (SenderConfigurationModel is abstract, and the JSON names no type).
    /// </summary>
    public class CustomSenderConfigurationConverter : JsonConverter
    {
        /// <summary>
        /// Read-only: on writing, the serializer falls back to its default handling.
        /// </summary>
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType) => objectType == typeof(CustomSenderConfigurationModel);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            JObject json = JObject.Load(reader);
            // Property names match case-insensitively, so "type" and "Type" both work.
            Func<string, JToken> value = name => json.GetValue(name, StringComparison.OrdinalIgnoreCase);
            // A missing Type property gives the default SenderType.
            var type = value("Type")?.ToObject<SenderType>() ?? default(SenderType);
            JToken configuration = value("Configuration");
            // A sender type with no model here leaves Configuration null rather than failing.
            Type modelType = type == SenderType.GenericSmtp ? typeof(SMTPConfigurationModel)
                : type == SenderType.ExchangeWebServices ? typeof(ExchangeWSConfigurationModel)
                : type == SenderType.SPR ? typeof(ExtendedMAPIConfigurationModel)
                : type == SenderType.Firebase ? typeof(FcmPushNotificationConfigurationModel) : null;
            return new CustomSenderConfigurationModel
            {
                SenderId = value("SenderId")?.ToObject<Guid>() ?? Guid.Empty,
                Type = type,
                Enabled = value("Enabled")?.ToObject<bool>() ?? false,
                Configuration = configuration == null || configuration.Type == JTokenType.Null || modelType == null ? null : (SenderConfigurationModel)configuration.ToObject(modelType, serializer)
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
