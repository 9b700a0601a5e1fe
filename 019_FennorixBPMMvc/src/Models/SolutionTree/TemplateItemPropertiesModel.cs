namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// Where a template item posted from a list stands: its package.
    /// </summary>
    public class TemplateItemPropertiesModel
    {
        public TemplateItemPackageModel Package { get; set; } = new TemplateItemPackageModel();
    }
}
