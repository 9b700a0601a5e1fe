/*
 * Reuses the package properties panel for a template version model and changes only the header
 * icon class and the module name.
 */
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Properties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class TemplateVersionPropertiesPanel : PackagePropertiesPanel
    {
        public TemplateVersionPropertiesPanel(TemplateVersionModel model) : base(model)
        {
        }

        public override string HeaderIconClass => "bpmnSolution";
        public override string ModuleName => "BPTemplateVersionProperties";
    }
}
