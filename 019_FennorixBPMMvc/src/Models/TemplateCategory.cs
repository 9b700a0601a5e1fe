using Fennorix.Common;

namespace Fennorix.BPM.Mvc.Models
{
    /// <summary>
    /// The categories of a template pattern as the designer names them: a pattern's own category
    /// (<see cref="TemplatePatternCategory"/>), whose sample and file patterns the gallery and the
    /// custom template panel tell apart.
    /// </summary>
    public static class TemplateCategory
    {
        public const TemplatePatternCategory File = TemplatePatternCategory.File;

        public const TemplatePatternCategory Sample = TemplatePatternCategory.Sample;
    }
}
