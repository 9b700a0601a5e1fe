namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A data domain as a template's data domain list shows it.
    /// </summary>
    public class TemplateDataDomainModel : DataDomainModel
    {
    }
}
