using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    /// <summary>
    /// The operation of a template's integration, with the components its input and output parameters are bound to.
    /// </summary>
    public partial class TemplateIntegrationOperationViewModel
    {
        public TemplateIntegrationOperationModel Operation { get; set; }

        public Guid TemplateIntegrationId { get; set; }

        public List<IntegrationComponentDescriptorViewModel> ListIn { get; set; }

        public List<IntegrationComponentDescriptorViewModel> ListOut { get; set; }
    }
}
