using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    public partial class PackageBaseModel
    {
        /// <summary>
        /// These lists start empty, so callers can add items without a null check.
        /// </summary>
        public List<TemplateCustomFormModel> CustomForms { get; set; } = new List<TemplateCustomFormModel>();

        public List<TemplateParameterModel> TemplateParameters { get; set; } = new List<TemplateParameterModel>();

        public List<TemplateWorkletModel> Worklets { get; set; } = new List<TemplateWorkletModel>();
    }
}
