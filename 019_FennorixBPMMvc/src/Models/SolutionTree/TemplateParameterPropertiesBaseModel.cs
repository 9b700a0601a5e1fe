using System;
using Fennorix.Common;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// Base of the properties of a template parameter's kind (text, password, connection ...).
    /// </summary>
    [Serializable]
    public abstract class TemplateParameterPropertiesBaseModel
    {
        public TemplateParameterType ParameterType { get; set; }
    }
}
