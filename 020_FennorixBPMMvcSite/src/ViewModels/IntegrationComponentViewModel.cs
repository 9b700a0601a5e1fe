using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    /// <summary>
    /// An integration component as the designer configures it: its class, its own connection and
    /// operation settings, or the template parameter it connects through.
    /// </summary>
    public class IntegrationComponentViewModel
    {
        public Guid ComponentClassId { get; set; }

        public Dictionary<string, string> ParameterConfiguration { get; set; }

        public TemplateParameterModel TemplateParameter { get; set; }
    }
}
