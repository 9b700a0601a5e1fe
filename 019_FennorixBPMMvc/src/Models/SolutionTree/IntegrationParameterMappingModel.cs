using System;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A parameter of an integration mapped to a data item of the template or to a template parameter;
    /// ColumnIndex tells apart the mappings of one parameter name.
    /// </summary>
    public class IntegrationParameterMappingModel
    {
        public string ParameterName { get; set; }
        public Guid AppDataId { get; set; }
        public Guid TemplateParameterId { get; set; }
        public int ColumnIndex { get; set; }
    }
}
