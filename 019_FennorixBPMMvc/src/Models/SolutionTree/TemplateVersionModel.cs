using System.Collections.Generic;
using System.Xml;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A version of a template.
    /// </summary>
    public partial class TemplateVersionModel : PackageBaseModel
    {
        public bool IsBpmn { get; set; }

        public bool IsDraft { get; set; }

        public XmlDocument GraphicXml { get; set; }

        /// <summary>
        /// The steps of the version's graph.
        /// </summary>
        public List<TemplateStepModel> Steps { get; set; } = new List<TemplateStepModel>();
    }
}
