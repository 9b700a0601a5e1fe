using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BusinessLayer.Models;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// A method of an integration component configured by the designer, which the Backend API turns
    /// into a template operation's code.
    /// </summary>
    [Serializable]
    public class IntegrationComponentMethodModel
    {
        public ComponentMethodModel Method { get; set; }

        public IntegrationComponentDescriptorModel IntegrationComponent { get; set; }

        public Dictionary<string, string> ParameterConfiguration { get; set; }

        public TemplateParameterModel ParameterModel { get; set; }
    }
}
