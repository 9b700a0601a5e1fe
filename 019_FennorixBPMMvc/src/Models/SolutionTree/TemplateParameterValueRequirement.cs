namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// Whether a template parameter's value is handed in by the flow or set by the template.
    /// </summary>
    public enum TemplateParameterValueRequirement
    {
        Optional,
        Incoming
    }
}
