using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A parameter of an integration operation, with the mappings that give it its value.
    /// </summary>
    public class IntegrationParameterPropertyModel : BPMPropertyModel
    {
        public List<MappingModel> Mappings { get; set; } = new List<MappingModel>();

        public string TypeName { get; set; }

        public string RefType { get; set; }

        public virtual void AddMapping(MappingModel mappingModel)
        {
            Mappings.Add(mappingModel);
        }
    }
}
