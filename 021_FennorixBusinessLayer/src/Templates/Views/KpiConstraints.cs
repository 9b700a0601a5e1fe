using Fennorix.BusinessLayer.Lists;

namespace Fennorix.BusinessLayer.Templates.Views
{
    /// <summary>
    /// What a KPI is computed over: the rows of a list (its packages, user and filters) and the
    /// formula that turns them into one value.
    /// </summary>
    public class KpiConstraints
    {
        public PackageListConstraints ListConstraints { get; set; }

        public TemplateKpiFormula Formula { get; set; }
    }
}
