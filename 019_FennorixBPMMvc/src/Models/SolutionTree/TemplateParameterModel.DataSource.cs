namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A template parameter's data source as the parameter panel's editor sets it, and whether a
    /// flow hands the value in.
    /// </summary>
    public partial class TemplateParameterModel
    {
        public string DataSourceSetKey { get; set; }

        public string DataSourceItemData { get; set; }

        public string DataSourceItemKey { get; set; }

        public string DataSourceType { get; set; }

        public TemplateParameterValueRequirement ValueRequirement { get; set; }
    }
}
