/*
 * Adds a key-value mapping table to an integration parameter. AddMapping stores the mapping
 * through the base class and then also fills that table from the mapping's JSON value.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Fennorix.Steps.Configuration;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    public class IntegrationDictionaryParameterPropertyModel : IntegrationParameterPropertyModel
    {
        public KeyValueParameterPropertyModel MappingsPropertyModel { get; set; }

        public string KeysColumnTitle { get; set; }

        public string ValuesColumnTitle { get; set; }

        public override void AddMapping(MappingModel mappingModel)
        {
            base.AddMapping(mappingModel);

            var mappings = JsonConvert.DeserializeObject<Dictionary<string, List<IntegrationDictionaryParameterMapping>>>(mappingModel.Value);

            if (mappings == null)
            {
                return;
            }

            foreach (var mapping in mappings)
            {
                // Dictionary.Add throws if a key is already in Values, for example after a second
                // AddMapping call with the same key.
                MappingsPropertyModel.Values.Add(mapping.Key, mapping.Value.ConvertAll(MappingModel.From));
            }
        }
    }
}
