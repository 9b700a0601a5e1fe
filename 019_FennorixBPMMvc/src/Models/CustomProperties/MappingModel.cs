using Fennorix.Common;
using Fennorix.Steps.Configuration;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// One parameter mapping of an integration call: the parameter's key, the value it takes and
    /// where that value comes from.
    /// </summary>
    public class MappingModel
    {
        public string Key { get; set; }

        /// <summary>
        /// The parameter of the integration the mapping gives its value to.
        /// </summary>
        public string Target { get; set; }

        public string Value { get; set; }

        public ParameterMappingSourceType SourceType { get; set; }

        public static MappingModel From(IntegrationDictionaryParameterMapping mapping)
        {
            return new MappingModel { Key = mapping.Key, Value = mapping.Value, SourceType = mapping.SourceType };
        }
    }
}
