using System;
using Fennorix.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Fennorix.Steps.Configuration
{
    /// <summary>
    /// Integration result parameter mapping.
    /// </summary>
    [Serializable]
    public class IntegrationDictionaryParameterMapping
    {
        /// <summary>
        /// Property key.
        /// </summary>
        public string Key 
        {
            // Null unless set; no check is made here.
            get;
            set;
        }

        /// <summary>
        /// Property value.
        /// </summary>
        public string Value
        {
            get;
            set;
        }

        /// <summary>
        /// Result source type.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public ParameterMappingSourceType SourceType
        {
            // StringEnumConverter writes this as the enum member name, not its number, so renaming
            // a ParameterMappingSourceType member breaks already saved JSON.
            get;
            set;
        }
    }
}
