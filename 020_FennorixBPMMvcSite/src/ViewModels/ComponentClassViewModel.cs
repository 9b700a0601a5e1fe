using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;

namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    /// <summary>
    /// A class of an integration component and its methods, offered for the operation mapping.
    /// </summary>
    public class ComponentClassViewModel
    {
        public Guid ClassId { get; set; }

        public string OperationName { get; set; }

        public List<ComponentMethodModel> Methods { get; set; }

        public IntegrationComponentViewModel IntegrationComponent { get; set; }
    }
}
