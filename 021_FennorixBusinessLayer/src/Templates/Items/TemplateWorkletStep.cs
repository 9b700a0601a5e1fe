namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// A step of a worklet's own graph, which stands in the worklet's configuration.
    /// </summary>
    public class TemplateWorkletStep : TemplateStepBase
    {
    }
}
