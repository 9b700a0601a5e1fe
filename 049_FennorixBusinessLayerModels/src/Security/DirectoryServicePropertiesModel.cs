using System;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Qframework.Common;
using Qframework.Common.Security.Cryptography;

namespace Fennorix.BusinessLayer.Models.Security
{
    /// <summary>
    /// A provider's directory settings; read from JSON as the model of its directory type.
    /// </summary>
    [JsonConverter(typeof(DirectoryServicePropertiesConverter))]
    public class DirectoryServicePropertiesModel
    {
        public DirectoryServicesType DirectoryServiceType { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// The settings as the directory services read them (first bind with no stored account, the
        /// account and its encrypted password), with the whole model but its password.
        /// </summary>
        public static string ToXml(DirectoryServicePropertiesModel model)
        {
            if (model == null)
            {
                return null;
            }

            string password = model.Password;
            // The password is cleared while the model is serialized, so the Properties JSON never
            // holds it. It is stored only encrypted in uPassword, and put back on the model
            // afterwards.
            model.Password = null;
            // For Active Directory, first bind follows UseNetworkCredentials. For other types it
            // applies whenever no user name is given.
            bool firstBind = model is ActiveDirectoryServicePropertiesModel activeDirectory ? activeDirectory.UseNetworkCredentials : string.IsNullOrEmpty(model.UserName);
            var xml = new XElement("DirectoryService",
                new XElement("uScpFirstBind", firstBind),
                new XElement("uAccount", model.UserName),
                new XElement("uPassword", string.IsNullOrEmpty(password) ? string.Empty : EncryptionHelper.EncryptToString(password)),
                new XElement("Properties", GlobalizationHelper.SerializeJson(model))).ToString();
            model.Password = password;
            return xml;
        }

        public static DirectoryServicePropertiesModel FromXml(string xml)
        {
            // Without a Properties element, the JSON "null" yields a null model.
            return string.IsNullOrEmpty(xml) ? null : GlobalizationHelper.ParseJson<DirectoryServicePropertiesModel>(XDocument.Parse(xml).Root.Element("Properties")?.Value ?? "null");
        }

        private class DirectoryServicePropertiesConverter : JsonConverter
        {
            public override bool CanWrite => false;

            public override bool CanConvert(Type objectType) => typeof(DirectoryServicePropertiesModel).IsAssignableFrom(objectType);

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null)
                {
                    return null;
                }

                var json = JObject.Load(reader);
                // The type name is matched ignoring case. Both Ldap and LDAP give the LDAP model;
                // a missing or other type gives the base model.
                var type = json.GetValue("DirectoryServiceType", StringComparison.OrdinalIgnoreCase)?.ToObject<DirectoryServicesType>(serializer);
                DirectoryServicePropertiesModel model = type == DirectoryServicesType.Ldap || type == DirectoryServicesType.LDAP ? new LDAPDirectoryServicePropertiesModel()
                    : type == DirectoryServicesType.ActiveDirectory ? new ActiveDirectoryServicePropertiesModel() : new DirectoryServicePropertiesModel();
                // Populate fills the chosen subclass, so its own settings are read as well.
                // Writing falls back to default serialization because CanWrite is false.
                serializer.Populate(json.CreateReader(), model);
                return model;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }
    }
}
