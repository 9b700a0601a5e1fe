using System;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// A template parameter whose value is plain text.
    /// </summary>
    [Serializable]
    public class TextParameterPropertiesModel : TemplateParameterPropertiesBaseModel
    {
        public string Text { get; set; }
    }
}
